/*
 * Builds the F# async steps that import users from Active Directory into a wndUsers window, and
 * the steps that refilter its user list when Enter is pressed in a text box.
 * ContinueActiveDirImportWorkflow wraps a delayed LoadUsersStep in TryWithRecovery. Any exception
 * raised while that step runs therefore goes through ExceptionRecoveryFilter to
 * HandleUserListException, together with the same owner window. On the key path,
 * KeyDownFilterHandler starts a delayed FilterUsersOnKeyGesture on the calling thread. That step
 * calls fillUserListWithFilter only for Enter. The attacher, detacher and adapter classes turn
 * curried F# callbacks into WPF event delegates and subscribe or unsubscribe them.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using TaggerLibCSharp;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

public static partial class usersDialog
{
    #region active directory import

    internal sealed partial class LoadUsersStep<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The seven generic fields are carried unchanged from ContinueActiveDirImportWorkflow,
        /// which passes in exactly the values it was built with; their types stay open so this
        /// class puts no constraint on what the dialog supplies.
        /// </summary>
        public TTabbles computeOrderedTabblesForQuickFlat;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        /// <summary>
        /// Credentials are kept in plain string fields for as long as this step object is
        /// reachable.
        /// </summary>
        public string username;
        public TSizeQuickOpen size_quick_open;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TInitCombo initComboArrangeQuick;
        public string domainName;
        public wndUsers ownerWindow;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public string pwd;
        public TContextMenu openTabbleContextMenu2;
        /// <summary>
        /// Only stores its arguments. The parameter order (domain, user, password, window, then the
        /// seven callbacks) differs from the field order above, so callers must follow the
        /// constructor, as ContinueActiveDirImportWorkflow.Invoke does.
        /// </summary>
        internal LoadUsersStep(string domainName, string username, string pwd, wndUsers ownerWindow,
            TTabbles computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick,
            TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick,
            TContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly)
        {
            this.domainName = domainName;
            this.username = username;
            this.pwd = pwd;
            this.ownerWindow = ownerWindow;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
        }
    }

    /// <summary>
    /// A no-argument async function that reports a COMException from the directory lookup. All its
    /// work happens inside Invoke, and the async it returns is already trivial, so the message box
    /// appears when Invoke is called, not when the result is awaited.
    /// </summary>
    internal sealed class ActiveDirectoryComErrorHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers ownerWindow;
        public COMException comException;

        internal ActiveDirectoryComErrorHandler(wndUsers ownerWindow, COMException comException)
        {
            this.ownerWindow = ownerWindow;
            this.comException = comException;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The full exception text goes only to the log; the user sees the generic localized
            // message below.
            string details = Tabbles_decl.stringOfException(comException);
            myLog.logPrint("active directory error: COMException " + details, null, false);
            MessageBoxUtils.showWithOwner(ownerWindow,
                Tabbles_decl.sd(Resource1.serverCouldNotBeContacted2),
                Tabbles_decl.sd(Resource1.error));
            // Re-enabling the import button lets the user try again. Because this touches a WPF
            // control, Invoke must run on the window's UI thread, or WPF throws.
            ownerWindow.btnImportUsersFromActiveDir.IsEnabled = true;
            // Zero is an async that finishes at once with unit, so a caller that binds this result
            // continues straight away.
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation against the current activation and then passes its unit result to binder,
    /// continuing on the same ctxt. AsyncBindSecond and AsyncBindChain have the same shape.
    /// </summary>
    internal sealed class AsyncBindFirst : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindFirst(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Same reporting path as ActiveDirectoryComErrorHandler, but for an unreachable directory
    /// server; only the log prefix differs, and the user gets the same message.
    /// </summary>
    internal sealed class ServerDownHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndUsers ownerWindow;
        public PrincipalServerDownException serverDownException;

        internal ServerDownHandler(wndUsers ownerWindow, PrincipalServerDownException serverDownException)
        {
            this.ownerWindow = ownerWindow;
            this.serverDownException = serverDownException;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // As with the COM case, the details are logged and the user sees the localized text.
            string details = Tabbles_decl.stringOfException(serverDownException);
            myLog.logPrint("active directory error: System.DirectoryServices.AccountManagement.PrincipalServerDownException:  " + details, null, false);
            MessageBoxUtils.showWithOwner(ownerWindow,
                Tabbles_decl.sd(Resource1.serverCouldNotBeContacted2),
                Tabbles_decl.sd(Resource1.error));
            // Puts the button back so a retry is possible; this has the same UI-thread requirement
            // as the COM handler.
            ownerWindow.btnImportUsersFromActiveDir.IsEnabled = true;
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Identical in behaviour to AsyncBindFirst: run computation, then continue with binder on
    /// ctxt.
    /// </summary>
    internal sealed class AsyncBindSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindSecond(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Exception filter for TryWithRecovery. It returns Some for every exception it receives, so
    /// each one is treated as handled and none is passed back to the caller of the import.
    /// </summary>
    internal sealed class ExceptionRecoveryFilter : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public wndUsers ownerWindow;

        internal ExceptionRecoveryFilter(wndUsers ownerWindow)
        {
            this.ownerWindow = ownerWindow;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
        {
            // The recovery async is built from the owner window and the exception. Whatever
            // HandleUserListException produces replaces the failed computation's result.
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleUserListException(ownerWindow, ex));
        }
    }

    /// <summary>
    /// Runs computation under AsyncPrimitives.TryWith, giving it a fresh ExceptionRecoveryFilter
    /// for the same window each time it is invoked.
    /// </summary>
    internal sealed class TryWithRecovery : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public wndUsers ownerWindow;
        public FSharpAsync<Unit> computation;

        internal TryWithRecovery(wndUsers ownerWindow, FSharpAsync<Unit> computation)
        {
            this.ownerWindow = ownerWindow;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Exceptions thrown anywhere inside computation, including after it has awaited
            // something, are routed to the filter rather than to ctxt's own exception
            // continuation.
            return AsyncPrimitives.TryWith(ctxt, computation, new ExceptionRecoveryFilter(ownerWindow));
        }
    }

    /// <summary>
    /// Entry step of the import workflow. It holds the same eleven values as LoadUsersStep and
    /// rebuilds that step each time Invoke runs.
    /// </summary>
    internal sealed class ContinueActiveDirImportWorkflow<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string domainName;
        public string username;
        public string pwd;
        public wndUsers ownerWindow;
        public TTabbles computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;

        internal ContinueActiveDirImportWorkflow(string domainName, string username, string pwd, wndUsers ownerWindow,
            TTabbles computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open, TInitCombo initComboArrangeQuick,
            TRebuildList onTextChangedInQuickDialog_RebuildList, TKeyDownQuick onTextBoxKeyDownQuick,
            TContextMenu openTabbleContextMenu2, TCreateOnTheFly ui_create_tabble_on_the_fly)
        {
            this.domainName = domainName;
            this.username = username;
            this.pwd = pwd;
            this.ownerWindow = ownerWindow;
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay defers LoadUsersStep.Invoke until the async actually starts. Exceptions thrown
            // while producing the load workflow therefore also happen inside the TryWith below and
            // reach ExceptionRecoveryFilter.
            FSharpAsync<Unit> loadUsers = DefaultAsyncBuilder.Delay(
                new LoadUsersStep<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>(
                    domainName, username, pwd, ownerWindow, computeOrderedTabblesForQuickFlat, size_quick_open,
                    initComboArrangeQuick, onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick,
                    openTabbleContextMenu2, ui_create_tabble_on_the_fly));
            // The returned async fails only if the recovery itself fails, because the filter
            // accepts every exception.
            return AsyncPrimitives.MakeAsync(new TryWithRecovery(ownerWindow, loadUsers));
        }
    }

    #endregion

    #region filter keys

    /// <summary>
    /// Subscribes a handler to the text box's PreviewKeyDown. WPF raises this tunnelling event
    /// before the TextBox processes the key itself.
    /// </summary>
    internal sealed class PreviewKeyDownAttacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal PreviewKeyDownAttacher(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown += eventDelegate;
            // Unit is represented by null, so returning null is how this function returns unit.
            return null;
        }
    }

    /// <summary>
    /// The -= only removes a handler when given the same delegate instance that was attached. A
    /// newly created KeyEventHandler for the same callback would leave the original subscribed.
    /// </summary>
    internal sealed class PreviewKeyDownDetacher : FSharpFunc<KeyEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal PreviewKeyDownDetacher(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            eventTarget.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# function of sender then args, and exposes it as a two-argument method
    /// that a KeyEventHandler delegate can point to.
    /// </summary>
    internal sealed class KeyEventCallbackAdapter
    {
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public KeyEventCallbackAdapter(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, KeyEventArgs args)
        {
            // InvokeFast applies both arguments in one call. When callback is an optimized
            // two-argument closure, no intermediate function for the partial application is
            // created.
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Stateless conversion from a curried F# key callback to a WPF KeyEventHandler, so a single
    /// shared Instance is enough.
    /// </summary>
    internal sealed class KeyEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal static readonly KeyEventHandlerFactory Instance = new KeyEventHandlerFactory();

        internal KeyEventHandlerFactory()
        {
        }

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // Each call creates a new adapter and delegate. To detach later, keep this returned
            // delegate rather than converting the callback again.
            return new KeyEventHandler(new KeyEventCallbackAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Completes the activation immediately with unit (null), without scheduling anything.
    /// </summary>
    internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly AsyncSuccessReturn Instance = new AsyncSuccessReturn();

        internal AsyncSuccessReturn()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that succeeds at once. Binding to it
    /// just ends a chain with unit.
    /// </summary>
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();

        internal ReturnUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(AsyncSuccessReturn.Instance);
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindFirst; FilterUsersOnKeyGesture uses it to follow the list refill
    /// with ReturnUnitAsync.
    /// </summary>
    internal sealed class AsyncBindChain : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindChain(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// The body started for each key press. It acts only when the key event matches a plain Enter
    /// gesture and otherwise returns an empty async.
    /// </summary>
    internal sealed class FilterUsersOnKeyGesture<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
        : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TTabbles computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndUsers ownerWindow;
        /// <summary>
        /// The event arguments are kept so that Handled can be set while WPF is still dispatching
        /// this event.
        /// </summary>
        public KeyEventArgs keyArgs;

        internal FilterUsersOnKeyGesture(TTabbles computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open,
            TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList,
            TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2,
            TCreateOnTheFly ui_create_tabble_on_the_fly, wndUsers ownerWindow, KeyEventArgs keyArgs)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.ownerWindow = ownerWindow;
            this.keyArgs = keyArgs;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A gesture with no modifiers; WPF's KeyGesture.Matches also compares the current
            // modifier keys, so for example Shift+Enter does not match.
            var enterGesture = new KeyGesture(Key.Enter);
            if (enterGesture.Matches(null, keyArgs))
            {
                // Marked handled before any asynchronous work. StartImmediate runs this part
                // synchronously inside the event, so the flag is set while it still stops WPF from
                // routing Enter to the text box.
                keyArgs.Handled = true;
                // The seven callbacks and the window are passed through unchanged; this class only
                // adds the Enter check around the list refill.
                FSharpAsync<Unit> fillList = fillUserListWithFilter<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>(
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick,
                    onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2,
                    ui_create_tabble_on_the_fly, ownerWindow);
                // Binding to ReturnUnitAsync ends the step with unit once the refill async has
                // finished.
                return AsyncPrimitives.MakeAsync(new AsyncBindChain(fillList, ReturnUnitAsync.Instance));
            }
            // Any other key leaves the event unhandled and does no work.
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Method target for a KeyEventHandler. It holds the dialog callbacks and the window, and
    /// starts a filtering step for each key event.
    /// </summary>
    internal sealed class KeyDownFilterHandler<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>
    {
        public TTabbles computeOrderedTabblesForQuickFlat;
        public TSizeQuickOpen size_quick_open;
        public TInitCombo initComboArrangeQuick;
        public TRebuildList onTextChangedInQuickDialog_RebuildList;
        public TKeyDownQuick onTextBoxKeyDownQuick;
        public TContextMenu openTabbleContextMenu2;
        public TCreateOnTheFly ui_create_tabble_on_the_fly;
        public wndUsers ownerWindow;

        public KeyDownFilterHandler(TTabbles computeOrderedTabblesForQuickFlat, TSizeQuickOpen size_quick_open,
            TInitCombo initComboArrangeQuick, TRebuildList onTextChangedInQuickDialog_RebuildList,
            TKeyDownQuick onTextBoxKeyDownQuick, TContextMenu openTabbleContextMenu2,
            TCreateOnTheFly ui_create_tabble_on_the_fly, wndUsers ownerWindow)
        {
            this.computeOrderedTabblesForQuickFlat = computeOrderedTabblesForQuickFlat;
            this.size_quick_open = size_quick_open;
            this.initComboArrangeQuick = initComboArrangeQuick;
            this.onTextChangedInQuickDialog_RebuildList = onTextChangedInQuickDialog_RebuildList;
            this.onTextBoxKeyDownQuick = onTextBoxKeyDownQuick;
            this.openTabbleContextMenu2 = openTabbleContextMenu2;
            this.ui_create_tabble_on_the_fly = ui_create_tabble_on_the_fly;
            this.ownerWindow = ownerWindow;
        }

        internal void Invoke(object sender, KeyEventArgs keyArgs)
        {
            // Delay means FilterUsersOnKeyGesture is created per event and its Invoke runs only
            // when the async starts.
            FSharpAsync<Unit> work = DefaultAsyncBuilder.Delay(
                new FilterUsersOnKeyGesture<TTabbles, TSizeQuickOpen, TInitCombo, TRebuildList, TKeyDownQuick, TContextMenu, TCreateOnTheFly>(
                    computeOrderedTabblesForQuickFlat, size_quick_open, initComboArrangeQuick,
                    onTextChangedInQuickDialog_RebuildList, onTextBoxKeyDownQuick, openTabbleContextMenu2,
                    ui_create_tabble_on_the_fly, ownerWindow, keyArgs));
            // StartImmediate begins the work on the current thread, normally the UI thread that
            // raised the event, and runs it until its first asynchronous wait. The work is first
            // wrapped by Misc.catchAsyncExcAndShowCrashExceptCanceled; the null argument supplies
            // no cancellation token.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(work), null);
        }
    }

    /// <summary>
    /// TextChanged counterpart of PreviewKeyDownAttacher: it subscribes the given delegate and
    /// returns unit as null.
    /// </summary>
    internal sealed class TextChangedAttacher : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal TextChangedAttacher(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a TextChanged handler. As with PreviewKeyDownDetacher, it must receive the same
    /// delegate instance that was attached.
    /// </summary>
    internal sealed class TextChangedDetacher : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox eventTarget;

        internal TextChangedDetacher(TextBox eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            eventTarget.TextChanged -= eventDelegate;
            return null;
        }
    }

    internal sealed partial class TextChangedCallbackAdapter
    {
        /// <summary>
        /// The curried sender-then-args callback for TextChanged, stored in the same form that
        /// KeyEventCallbackAdapter uses for key events.
        /// </summary>
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedCallbackAdapter(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
    }

    #endregion
}
