/*
 * Wraps several pieces of F# function and async code so C# can call them. MoveFileAsyncFunc builds
 * a deferred file move: a check computation whose bool and int result feeds a continuation.
 * Menu-item helpers attach or detach a RoutedEventHandler on a MenuItem's Click event, and
 * factories turn a curried F# callback into a RoutedEventHandler. For the manage-users window,
 * ManageUsersWindowOpener.Invoke delays a ShowManageUsersWindowAsync, which applies the stored
 * arguments, the file panel and a no-op callback to showManageUsersWindow. The resulting async is
 * bound to one that just succeeds, and everything is started on the calling thread inside an
 * exception wrapper.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    /// <summary>
    /// An F# function from unit to an async file-move result. It captures everything it needs at
    /// construction, so each Invoke builds a fresh async from the same inputs.
    /// </summary>
    [Serializable]
    internal sealed class MoveFileAsyncFunc : FSharpFunc<Unit, FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult>>
    {
      public dbFunctionsWithTransactions.movedOrRenamed MoveInfo;
      public MiscAfterDb.wakeUpThreads wakeUpThread;
      public fileInDbFormat lfOld;
      public fileInDbFormat lfNew;
      /// <summary>
      /// Passed unchanged to both the check step and the continuation, so both steps see the same
      /// mode.
      /// </summary>
      public bool simulate;

      [DebuggerNonUserCode]
      internal MoveFileAsyncFunc(dbFunctionsWithTransactions.movedOrRenamed mor, MiscAfterDb.wakeUpThreads wakeUpThread, fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate)
      {
        this.MoveInfo = mor;
        this.wakeUpThread = wakeUpThread;
        this.lfOld = lfOld;
        this.lfNew = lfNew;
        this.simulate = simulate;
      }

      /// <summary>
      /// Builds the move computation without running it. Only the log line runs at Invoke time, and
      /// it runs even if the returned async is never started.
      /// </summary>
      public override FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> Invoke(Unit unitVar)
      {
        myLog.logPrint("SPROC moveSingleCtWithTags: " + this.lfOld.fiPath + " -->  " + this.lfNew.fiPath, null, false);
        // The user is read on every Invoke, not at construction, so an async built later picks up
        // whatever Misc.getUid returns at that moment.
        userData uid = Misc.getUid();
        // Delay defers MoveFileCheckAsync until the async actually runs, so no check work happens
        // during Invoke.
        FSharpAsync<Tuple<bool, int>> moveCheck = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, int>>(new MiscAfterDb.MoveFileCheckAsync(this.lfOld, this.lfNew, this.simulate, uid));
        // The continuation receives the Tuple<bool, int> produced by the check and decides the
        // final moveFileInDbResult from it.
        FSharpFunc<Tuple<bool, int>, FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult>> afterCheck = new MiscAfterDb.MoveFileAfterCheck(this.MoveInfo, this.wakeUpThread, this.lfOld, this.lfNew, this.simulate);
        // MakeAsync wraps BindMoveCheck, which holds both the check and the continuation, as a
        // single async; the caller decides when and how to start it.
        return AsyncPrimitives.MakeAsync<dbFunctionsWithTransactions.moveFileInDbResult>(new MiscAfterDb.BindMoveCheck(moveCheck, afterCheck));
      }
    }

    /// <summary>
    /// An F# function that subscribes the given delegate to the Click event of the stored MenuItem.
    /// </summary>
    [Serializable]
    internal sealed class MenuItemClickAdder : FSharpFunc<RoutedEventHandler, Unit>
    {
      public MenuItem TargetMenuItem;

      [DebuggerNonUserCode]
      internal MenuItemClickAdder(MenuItem mi)
      {
        this.TargetMenuItem = mi;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.TargetMenuItem.Click += eventDelegate;
        // F# represents Unit as null, so returning null is the unit result.
        return null;
      }
    }

    /// <summary>
    /// Unsubscribes a delegate from Click. Removal only matches the same delegate target and
    /// method, so callers must pass the instance that was added, not a newly built one.
    /// </summary>
    [Serializable]
    internal sealed class MenuItemClickRemover : FSharpFunc<RoutedEventHandler, Unit>
    {
      public MenuItem TargetMenuItem;

      [DebuggerNonUserCode]
      internal MenuItemClickRemover(MenuItem mi)
      {
        this.TargetMenuItem = mi;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.TargetMenuItem.Click -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Adapts a curried F# callback, object then RoutedEventArgs, to the two-argument signature
    /// that RoutedEventHandler needs.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventCallbackInvoker
    {
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
      {
        // InvokeFast applies both arguments in one call when the callback supports it, and falls
        // back to applying them one at a time otherwise.
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Turns a curried F# callback into a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory3()
      {
      }

      /// <summary>
      /// Each call creates a new invoker, so two handlers built from the same callback are not
      /// equal delegates. To detach one later, keep the exact handler returned here.
      /// </summary>
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) =>
        new RoutedEventHandler(new MiscAfterDb.RoutedEventCallbackInvoker(callback).Invoke);

      /// <summary>
      /// Has no state, so a single shared instance serves every caller.
      /// </summary>
      internal static readonly MiscAfterDb.RoutedEventHandlerFactory3 Instance = new MiscAfterDb.RoutedEventHandlerFactory3();
    }

    /// <summary>
    /// Ignores its argument and returns unit. The manage-users path uses it as the no-op closed
    /// callback.
    /// </summary>
    [Serializable]
    internal sealed class UnitIdentityFunc : FSharpFunc<Unit, Unit>
    {
      [DebuggerNonUserCode]
      internal UnitIdentityFunc()
      {
      }

      public override Unit Invoke(Unit unitVar0) => null;

      internal static readonly MiscAfterDb.UnitIdentityFunc Instance = new MiscAfterDb.UnitIdentityFunc();
    }

    /// <summary>
    /// Completes the async activation at once with unit, without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncSuccessFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal UnitAsyncSuccessFunc()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
        AsyncActivation<Unit>.Success(ctxt, null);

      internal static readonly MiscAfterDb.UnitAsyncSuccessFunc Instance = new MiscAfterDb.UnitAsyncSuccessFunc();
    }

    /// <summary>
    /// Ignores its input and returns an async that succeeds immediately with unit. It is used as
    /// the binder after the window async, so the combined result just finishes once that async
    /// finishes.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactoryFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCode]
      internal UnitAsyncFactoryFunc()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg1) => AsyncPrimitives.MakeAsync<Unit>(MiscAfterDb.UnitAsyncSuccessFunc.Instance);

      internal static readonly MiscAfterDb.UnitAsyncFactoryFunc Instance = new MiscAfterDb.UnitAsyncFactoryFunc();
    }

    /// <summary>
    /// Runs computation in the given activation context, then passes its unit result to binder and
    /// continues with the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public FSharpAsync<Unit> computation;
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [DebuggerNonUserCode]
      internal AsyncBindComputation(
        FSharpAsync<Unit> computation,
        FSharpFunc<Unit, FSharpAsync<Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// Holds the arguments for showManageUsersWindow. When invoked, it applies them and returns an
    /// async that completes after the window async completes.
    /// </summary>
    [Serializable]
    internal sealed class ShowManageUsersWindowAsync<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public TArg0 quickFillTreeBg;
      public TArg1 riempi_lista_tabble_recenti_per_dialog_bg;
      public TArg2 uiChooseTabblesGeneralPurpose;
      public TArg3 computeOrderedTabblesForQuickFlat;
      public TArg4 size_quick_open;
      public TArg5 initComboArrangeQuick;
      public TArg6 onTextChangedInQuickDialog_RebuildList;
      public TArg7 onTextBoxKeyDownQuick;
      public TArg8 openTabbleContextMenu2;
      public TArg9 ui_create_tabble_on_the_fly;
      /// <summary>
      /// A curried function of twelve arguments: the ten stored values, then a Window, then an
      /// FSharpFunc&lt;Unit, Unit&gt;, yielding the async that shows the window.
      /// </summary>
      public FSharpFunc<TArg0, FSharpFunc<TArg1, FSharpFunc<TArg2, FSharpFunc<TArg3, FSharpFunc<TArg4, FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow;
      public TaggerLibCSharp.wnd_file_panel FilePanel;

      [DebuggerNonUserCode]
      internal ShowManageUsersWindowAsync(
        TArg0 quickFillTreeBg,
        TArg1 riempi_lista_tabble_recenti_per_dialog_bg,
        TArg2 uiChooseTabblesGeneralPurpose,
        TArg3 computeOrderedTabblesForQuickFlat,
        TArg4 size_quick_open,
        TArg5 initComboArrangeQuick,
        TArg6 onTextChangedInQuickDialog_RebuildList,
        TArg7 onTextBoxKeyDownQuick,
        TArg8 openTabbleContextMenu2,
        TArg9 ui_create_tabble_on_the_fly,
        FSharpFunc<TArg0, FSharpFunc<TArg1, FSharpFunc<TArg2, FSharpFunc<TArg3, FSharpFunc<TArg4, FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow,
        TaggerLibCSharp.wnd_file_panel fp)
      {
        this.quickFillTreeBg = quickFillTreeBg;
        this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
        this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
        this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
        this.size_quick_open = size_quick_open;
        this.initComboArrangeQuick = initComboArrangeQuick;
        this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
        this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
        this.openTabbleContextMenu2 = openTabbleContextMenu2;
        this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
        this.showManageUsersWindow = showManageUsersWindow;
        this.FilePanel = fp;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        FSharpFunc<Unit, Unit> onClosed = MiscAfterDb.UnitIdentityFunc.Instance;
        // Applies the first five arguments in one InvokeFast call and gets back the function that
        // still expects the remaining seven.
        FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>> withFirstArgs =
          FSharpFunc<TArg0, TArg1>.InvokeFast<TArg2, TArg3, TArg4, FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>(
            this.showManageUsersWindow, this.quickFillTreeBg, this.riempi_lista_tabble_recenti_per_dialog_bg, this.uiChooseTabblesGeneralPurpose, this.computeOrderedTabblesForQuickFlat, this.size_quick_open);
        // Applies the next five stored arguments, leaving a function that takes the Window and the
        // callback.
        FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>> withAllArgs =
          FSharpFunc<TArg5, TArg6>.InvokeFast<TArg7, TArg8, TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>(
            withFirstArgs, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly);
        // The file panel is a Window, so it can fill the Window argument directly.
        Window win = this.FilePanel;
        // Supplies the last two arguments. The no-op onClosed means nothing extra happens through
        // that callback.
        FSharpAsync<Unit> showWindow = FSharpFunc<Window, FSharpFunc<Unit, Unit>>.InvokeFast<FSharpAsync<Unit>>(withAllArgs, win, onClosed);
        FSharpFunc<Unit, FSharpAsync<Unit>> binder = MiscAfterDb.UnitAsyncFactoryFunc.Instance;
        // Binding to UnitAsyncFactoryFunc adds no work. The outer async finishes when showWindow
        // finishes and passes on any exception it raises.
        return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindComputation(showWindow, binder));
      }
    }

    /// <summary>
    /// Holds the same arguments as ShowManageUsersWindowAsync. Its Invoke has the (sender,
    /// RoutedEventArgs) shape, so it can be the target of a RoutedEventHandler.
    /// </summary>
    [Serializable]
    internal sealed class ManageUsersWindowOpener<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>
    {
      public TArg0 quickFillTreeBg;
      public TArg1 riempi_lista_tabble_recenti_per_dialog_bg;
      public TArg2 uiChooseTabblesGeneralPurpose;
      public TArg3 computeOrderedTabblesForQuickFlat;
      public TArg4 size_quick_open;
      public TArg5 initComboArrangeQuick;
      public TArg6 onTextChangedInQuickDialog_RebuildList;
      public TArg7 onTextBoxKeyDownQuick;
      public TArg8 openTabbleContextMenu2;
      public TArg9 ui_create_tabble_on_the_fly;
      public FSharpFunc<TArg0, FSharpFunc<TArg1, FSharpFunc<TArg2, FSharpFunc<TArg3, FSharpFunc<TArg4, FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow;
      public TaggerLibCSharp.wnd_file_panel FilePanel;

      public ManageUsersWindowOpener(
        TArg0 quickFillTreeBg,
        TArg1 riempi_lista_tabble_recenti_per_dialog_bg,
        TArg2 uiChooseTabblesGeneralPurpose,
        TArg3 computeOrderedTabblesForQuickFlat,
        TArg4 size_quick_open,
        TArg5 initComboArrangeQuick,
        TArg6 onTextChangedInQuickDialog_RebuildList,
        TArg7 onTextBoxKeyDownQuick,
        TArg8 openTabbleContextMenu2,
        TArg9 ui_create_tabble_on_the_fly,
        FSharpFunc<TArg0, FSharpFunc<TArg1, FSharpFunc<TArg2, FSharpFunc<TArg3, FSharpFunc<TArg4, FSharpFunc<TArg5, FSharpFunc<TArg6, FSharpFunc<TArg7, FSharpFunc<TArg8, FSharpFunc<TArg9, FSharpFunc<Window, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>>>>>>>> showManageUsersWindow,
        TaggerLibCSharp.wnd_file_panel fp)
      {
        this.quickFillTreeBg = quickFillTreeBg;
        this.riempi_lista_tabble_recenti_per_dialog_bg = riempi_lista_tabble_recenti_per_dialog_bg;
        this.uiChooseTabblesGeneralPurpose = uiChooseTabblesGeneralPurpose;
        this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
        this.size_quick_open = size_quick_open;
        this.initComboArrangeQuick = initComboArrangeQuick;
        this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
        this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
        this.openTabbleContextMenu2 = openTabbleContextMenu2;
        this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
        this.showManageUsersWindow = showManageUsersWindow;
        this.FilePanel = fp;
      }

      /// <summary>
      /// The sender and event args are not used; every click opens the window the same way.
      /// </summary>
      internal void Invoke(object s, RoutedEventArgs ea)
      {
        // Delay makes ShowManageUsersWindowAsync.Invoke run only when the async starts. Errors
        // thrown while applying the curried function are therefore raised inside the wrapped async
        // rather than directly in this handler.
        FSharpAsync<Unit> async = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MiscAfterDb.ShowManageUsersWindowAsync<TArg0, TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TArg8, TArg9>(this.quickFillTreeBg, this.riempi_lista_tabble_recenti_per_dialog_bg, this.uiChooseTabblesGeneralPurpose, this.computeOrderedTabblesForQuickFlat, this.size_quick_open, this.initComboArrangeQuick, this.onTextChangedInQuickDialog_RebuildList, this.onTextBoxKeyDownQuick, this.openTabbleContextMenu2, this.ui_create_tabble_on_the_fly, this.showManageUsersWindow, this.FilePanel));
        // StartImmediate runs the async on the current thread until its first asynchronous wait.
        // The null option means no explicit cancellation token is given.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(async), null);
      }
    }

    /// <summary>
    /// Same behaviour as MenuItemClickAdder: subscribes the given delegate to the stored item's
    /// Click event.
    /// </summary>
    [Serializable]
    internal sealed class MenuItemClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      public MenuItem TargetMenuItem;

      [DebuggerNonUserCode]
      internal MenuItemClickSubscriber(MenuItem mi)
      {
        this.TargetMenuItem = mi;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.TargetMenuItem.Click += eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Same behaviour as MenuItemClickRemover. Removal only succeeds for the very delegate instance
    /// that was subscribed.
    /// </summary>
    [Serializable]
    internal sealed class MenuItemClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      public MenuItem TargetMenuItem;

      [DebuggerNonUserCode]
      internal MenuItemClickUnsubscriber(MenuItem mi)
      {
        this.TargetMenuItem = mi;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.TargetMenuItem.Click -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Same adapter as RoutedEventCallbackInvoker: calls the curried callback with sender and args
    /// in one InvokeFast.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventDelegateInvoker
    {
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public RoutedEventDelegateInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
      {
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Same as RoutedEventHandlerFactory3. Each Invoke creates a new delegate around a new invoker.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventDelegateFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [DebuggerNonUserCode]
      internal RoutedEventDelegateFactory()
      {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) =>
        new RoutedEventHandler(new MiscAfterDb.RoutedEventDelegateInvoker(callback).Invoke);

      /// <summary>
      /// Shared because it has no state.
      /// </summary>
      internal static readonly MiscAfterDb.RoutedEventDelegateFactory Instance = new MiscAfterDb.RoutedEventDelegateFactory();
    }

    /// <summary>
    /// Completes an async activation with a string list captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class StringListAsyncReturner : FSharpFunc<AsyncActivation<FSharpList<string>>, AsyncReturn>
    {
      /// <summary>
      /// Returned as is on each Invoke, so every run yields the same list instance.
      /// </summary>
      public FSharpList<string> value;

      [DebuggerNonUserCode]
      internal StringListAsyncReturner(FSharpList<string> value)
      {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpList<string>> ctxt) =>
        AsyncActivation<FSharpList<string>>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed partial class NetworkDriveLettersLoader : FSharpFunc<Unit, FSharpAsync<FSharpList<string>>>
    {
      /// <summary>
      /// Fixed at construction, unlike MoveFileAsyncFunc, which reads the user again each time it
      /// is invoked.
      /// </summary>
      public userData uid;
      /// <summary>
      /// The database entities object passed in by the caller and kept for this loader's use.
      /// </summary>
      public tabblesEntities DbEntities;

      [DebuggerNonUserCode]
      internal NetworkDriveLettersLoader(userData uid, tabblesEntities dd)
      {
        this.uid = uid;
        this.DbEntities = dd;
      }
    }
}
