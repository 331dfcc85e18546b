/*
 * Builds, as F# async workflows and event adapters, the steps behind a wnd_change_category window
 * that acts on a tag. After a share operation yields a shareTagResult, the chain runs the async
 * from Tabbles_decl.disp() and then either shows an error popup or closes the window inside an
 * exception guard. Button Click and TextBlock MouseLeftButtonDown are wired to curried F#
 * callbacks through attacher, detacher and factory objects. ApplyTagClickHandler reads the
 * descendants checkbox and starts ApplyTagAsync at once. ManageGroupsAsync opens the manage-groups
 * window and, only after it completes, rebuilds the window's group list for the tag.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TaggerLibCSharp;
using Button = System.Windows.Controls.Button;
using TextBlock = System.Windows.Controls.TextBlock;

public static partial class mainSplit2
    {
    /// <summary>
    /// Runs computation through AsyncPrimitives.TryWith, so an exception raised while it runs goes
    /// to ExceptionFallbackHandler2.Instance instead of travelling straight up the caller's
    /// continuation chain.
    /// </summary>
    internal sealed class ExceptionGuardedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal ExceptionGuardedAsync(FSharpAsync<Unit> computation)
            {
            this.computation = computation;
            }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            // ctxt is the activation handed in by the async machinery when the wrapped workflow
            // starts; nothing runs before then.
            return AsyncPrimitives.TryWith<Unit>(ctxt, this.computation, ExceptionFallbackHandler2.Instance);
            }
        }

    /// <summary>
    /// Binder that picks the window's reaction to a shareTagResult once the disp step has finished;
    /// both popup branches act while Invoke runs, and only the close-window branch is left to the
    /// returned async.
    /// </summary>
    internal sealed class ShareTagResultHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public wnd_change_category wnd;
        public dbFunctionsWithTransactions.shareTagResult res;

        [DebuggerNonUserCode]
        internal ShareTagResultHandler(wnd_change_category wnd, dbFunctionsWithTransactions.shareTagResult res)
            {
            this.wnd = wnd;
            this.res = res;
            }

        public override FSharpAsync<Unit> Invoke(Unit _arg21)
            {
            // Tag is the union case index: 1 shows the permission error, 2 closes the window, and
            // every other value, including 0, shows the owner error.
            switch (this.res.Tag)
                {
                case 1:
                    // The popup is requested right here, while Invoke runs, before the async
                    // returned below is started.
                    popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.youDontHavePermissionToShareTags), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoActionWorkflow.Instance);
                    // Zero completes at once with unit, so the chain goes on without waiting on
                    // the popup.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                case 2:
                    {
                    // Delay postpones building CloseWindowAsync's workflow until the async starts,
                    // and ExceptionGuardedAsync routes any failure while closing to the fallback
                    // handler.
                    FSharpAsync<Unit> a = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CloseWindowAsync(this.wnd));
                    return AsyncPrimitives.MakeAsync<Unit>(new ExceptionGuardedAsync(a));
                    }
                default:
                    // Same arguments as case 1 apart from the message and NoActionAsync2 as the
                    // last argument.
                    popup.showPopup3(Tabbles_decl.sd(Resource1.error), Tabbles_decl.sd(Resource1.onlyTabbleOwnerCanSetGroupsForTheTabble3), FSharpList<Tuple<string, FSharpAsync<Unit>>>.Empty, Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorError, null, FSharpList<Tabbles_decl.phTag>.Empty, NoActionAsync2.Instance);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
        }

    /// <summary>
    /// One let!/do! step: runs computation and passes its unit result to binder.
    /// </summary>
    internal sealed class ShareTagBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ShareTagBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation for the share result: it captures the window and, for each result, builds the
    /// sequence disp() then ShareTagResultHandler, so the handler only sees the result after disp's
    /// async completes.
    /// </summary>
    internal sealed class ShareTagContinuation : FSharpFunc<dbFunctionsWithTransactions.shareTagResult, FSharpAsync<Unit>>
        {
        public wnd_change_category wnd;

        [DebuggerNonUserCode]
        internal ShareTagContinuation(wnd_change_category wnd)
            {
            this.wnd = wnd;
            }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.shareTagResult res)
            {
            // disp() is called each time a result arrives, so each result gets a fresh async.
            FSharpAsync<Unit> a = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> b = new ShareTagResultHandler(this.wnd, res);
            return AsyncPrimitives.MakeAsync<Unit>(new ShareTagBindAsync(a, b));
            }
        }

    /// <summary>
    /// Binds the async that yields a shareTagResult to a binder such as ShareTagContinuation,
    /// giving the chain share, then disp, then ShareTagResultHandler.
    /// </summary>
    internal sealed class ShareResultBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<dbFunctionsWithTransactions.shareTagResult> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<dbFunctionsWithTransactions.shareTagResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ShareResultBindAsync(FSharpAsync<dbFunctionsWithTransactions.shareTagResult> computation, FSharpFunc<dbFunctionsWithTransactions.shareTagResult, FSharpAsync<Unit>> binder)
            {
            this.computation = computation;
            this.binder = binder;
            }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.shareTagResult>(ctxt, this.computation, this.binder);
            }
        }

    internal sealed partial class TagApplyClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public wnd_change_category wnd;
        public Tabbles_decl.phTag tag;
        /// <summary>
        /// Kept exactly as passed to the constructor; there is no default.
        /// </summary>
        public bool alsoApplyToDescendants;

        [DebuggerNonUserCode]
        internal TagApplyClosure(wnd_change_category wnd, Tabbles_decl.phTag tag, bool alsoApplyToDescendants)
            {
            this.wnd = wnd;
            this.tag = tag;
            this.alsoApplyToDescendants = alsoApplyToDescendants;
            }
        }

    /// <summary>
    /// Adds a handler to the button's Click; with ButtonClickDetacher2 on the same button it gives
    /// an F# event wrapper both subscribe and unsubscribe.
    /// </summary>
    internal sealed class ButtonClickAttacher2 : FSharpFunc<RoutedEventHandler, Unit>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickAttacher2(Button eventTarget)
            {
            this.eventTarget = eventTarget;
            }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
            {
            ((ButtonBase)this.eventTarget).Click += eventDelegate;
            // null is the runtime value of F# unit.
            return null;
            }
        }

    /// <summary>
    /// Removal matches by delegate equality, so the delegate given here must be the very instance
    /// that was attached, not a new one built from the same callback.
    /// </summary>
    internal sealed class ButtonClickDetacher2 : FSharpFunc<RoutedEventHandler, Unit>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Button eventTarget;

        [DebuggerNonUserCode]
        internal ButtonClickDetacher2(Button eventTarget)
            {
            this.eventTarget = eventTarget;
            }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
            {
            ((ButtonBase)this.eventTarget).Click -= eventDelegate;
            return null;
            }
        }

    /// <summary>
    /// Adapts a curried F# function, sender then args, to the two-argument RoutedEventHandler
    /// shape; InvokeFast passes both arguments in one call where the function supports it.
    /// </summary>
    internal sealed class RoutedEventCallbackInvoker
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
            {
            this.callback = callback;
            }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
            {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }

    /// <summary>
    /// One shared instance, but each Invoke creates a new invoker and delegate, so two calls with
    /// the same callback give delegates that do not compare equal.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory5 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
        {
        internal static readonly RoutedEventHandlerFactory5 Instance = new RoutedEventHandlerFactory5();

        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory5()
            {
            }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
            {
            return new RoutedEventHandler(new RoutedEventCallbackInvoker(callback).Invoke);
            }
        }

    /// <summary>
    /// Click handler that captures the window and tag and starts applying the tag when the button
    /// is pressed.
    /// </summary>
    internal sealed class ApplyTagClickHandler
        {
        public wnd_change_category wnd;
        public Tabbles_decl.phTag tag;

        public ApplyTagClickHandler(wnd_change_category wnd, Tabbles_decl.phTag tag)
            {
            this.wnd = wnd;
            this.tag = tag;
            }

        internal void Invoke(object s, RoutedEventArgs ea)
            {
            // IsChecked is a nullable bool; comparing with true turns both false and null
            // (indeterminate) into false.
            bool alsoApplyToDescendants = this.wnd.chkApplyChangesToDescendants.IsChecked == true;
            // The returned workflow is started on the next line, wrapped by
            // Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync<Unit> a = mainSplit2.ApplyTagAsync(this.wnd, this.tag, alsoApplyToDescendants);
            // StartImmediate runs the first steps synchronously on the thread that raised Click,
            // up to the first asynchronous wait; the null option is None, so the default
            // cancellation token is used.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(a), (FSharpOption<CancellationToken>)null);
            }
        }

    /// <summary>
    /// Same attach pattern as ButtonClickAttacher2, for a TextBlock's MouseLeftButtonDown.
    /// </summary>
    internal sealed class MouseDownAttacher : FSharpFunc<MouseButtonEventHandler, Unit>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseDownAttacher(TextBlock eventTarget)
            {
            this.eventTarget = eventTarget;
            }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
            ((UIElement)this.eventTarget).MouseLeftButtonDown += eventDelegate;
            return null;
            }
        }

    /// <summary>
    /// Like ButtonClickDetacher2, this only removes a handler if it is the same delegate instance
    /// that was attached.
    /// </summary>
    internal sealed class MouseDownDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal MouseDownDetacher(TextBlock eventTarget)
            {
            this.eventTarget = eventTarget;
            }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
            ((UIElement)this.eventTarget).MouseLeftButtonDown -= eventDelegate;
            return null;
            }
        }

    /// <summary>
    /// Adapts a curried F# mouse callback to the two-argument MouseButtonEventHandler shape.
    /// </summary>
    internal sealed class MouseButtonCallbackInvoker2
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackInvoker2(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
            this.callback = callback;
            }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
            {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
            }
        }

    /// <summary>
    /// Shared factory; each call wraps the callback in a new invoker, so the resulting delegate
    /// must be kept to be detached later.
    /// </summary>
    internal sealed class MouseButtonHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
        {
        internal static readonly MouseButtonHandlerFactory2 Instance = new MouseButtonHandlerFactory2();

        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactory2()
            {
            }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
            return new MouseButtonEventHandler(new MouseButtonCallbackInvoker2(callback).Invoke);
            }
        }

    /// <summary>
    /// Completes at once with unit on the given activation; it holds no state, so one shared
    /// instance serves every use.
    /// </summary>
    internal sealed class ReturnUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();

        [DebuggerNonUserCode]
        internal ReturnUnitAsync()
            {
            }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
            return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

    /// <summary>
    /// Binder that ignores its unit input and returns the completing async, acting as a trailing
    /// return () after the group-list rebuild.
    /// </summary>
    internal sealed class ReturnUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        internal static readonly ReturnUnitAsyncFactory Instance = new ReturnUnitAsyncFactory();

        [DebuggerNonUserCode]
        internal ReturnUnitAsyncFactory()
            {
            }

        public override FSharpAsync<Unit> Invoke(Unit _arg24)
            {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync.Instance);
            }
        }

    /// <summary>
    /// Same bind as ShareTagBindAsync and ContinueUnitAsync: run computation, then hand its unit to
    /// binder.
    /// </summary>
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SequenceUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder run after the manage-groups window's workflow: it rebuilds the group list for the
    /// captured tag and window, then ends with ReturnUnitAsyncFactory so the result is unit.
    /// </summary>
    internal sealed class RebuildGroupListAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public wnd_change_category wnd;
        public Tabbles_decl.phTag tag;

        [DebuggerNonUserCode]
        internal RebuildGroupListAsync(wnd_change_category wnd, Tabbles_decl.phTag tag)
            {
            this.wnd = wnd;
            this.tag = tag;
            }

        public override FSharpAsync<Unit> Invoke(Unit _arg23)
            {
            // Called only when this binder runs, after showManageGroupsWindow's async has
            // completed, so whatever that window changed is already in place; the first argument
            // is passed as null.
            FSharpAsync<Unit> a_1 = mainSplit2.rebuildGroupListWhenSingleTagWasSelected(null, this.tag, this.wnd);
            FSharpFunc<Unit, FSharpAsync<Unit>> a = ReturnUnitAsyncFactory.Instance;
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitAsync(a_1, a));
            }
        }

    internal sealed class ContinueUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ContinueUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Builds the sequence: show the manage-groups window for uid, then rebuild the group list of
    /// the same window for tag.
    /// </summary>
    internal sealed class ManageGroupsAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
        public Tabbles_decl.userData uid;
        public wnd_change_category wnd;
        public Tabbles_decl.phTag tag;

        [DebuggerNonUserCode]
        internal ManageGroupsAsync(Tabbles_decl.userData uid, wnd_change_category wnd, Tabbles_decl.phTag tag)
            {
            this.uid = uid;
            this.wnd = wnd;
            this.tag = tag;
            }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
            // showManageGroupsWindow is called when Invoke runs, so each invocation builds a new
            // window workflow.
            FSharpAsync<Unit> a_3 = groupsDialog.showManageGroupsWindow(this.wnd, this.uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> b = new RebuildGroupListAsync(this.wnd, this.tag);
            // ContinueUnitAsync makes the rebuild wait for the window workflow; if that workflow
            // fails, the binder is never called and the list is not rebuilt.
            return AsyncPrimitives.MakeAsync<Unit>(new ContinueUnitAsync(a_3, b));
            }
        }

    internal sealed partial class ManageGroupsContext
        {
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Holds the window under the name Window, where ManageGroupsAsync stores the same kind of
        /// value as wnd.
        /// </summary>
        public wnd_change_category Window;
        public Tabbles_decl.phTag tag;

        public ManageGroupsContext(Tabbles_decl.userData uid, wnd_change_category wnd, Tabbles_decl.phTag tag)
            {
            this.uid = uid;
            this.Window = wnd;
            this.tag = tag;
            }
        }
    }
