/*
 * Runs the delete-group and new-group actions of the sync-group management window, and the
 * show-then-continue flow for that window, as F# async workflows built from FSharpFunc closures. A
 * delete click checks the list selection, asks for confirmation, disables the list and runs the
 * delete. The nullable error code from the delete goes to a result handler, after the async
 * returned by disp. A new-group click runs onNewGroupClicked with a callback that rebuilds the
 * group list. Each bind class holds a first computation and a continuation and passes both to
 * AsyncPrimitives.Bind. Another chain rebuilds the right panel, shows the window modally and runs
 * a continuation once it closes.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;
using TaggerLibCSharp;

public static partial class SyncHandlers {
    internal sealed partial class AsyncBindUnitCompute : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindUnitCompute(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs computation under the caller's activation context, then passes its unit result
        /// to binder, so cancellation and the final continuation flow through ctxt.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Continuation for the delete step: it receives the nullable error code and runs disp() before
    /// SyncGroupDeleteResultHandler, which gets the same user, window and code.
    /// </summary>
    internal sealed class HandleDeleteResultAsync : FSharpFunc<int?, FSharpAsync<Unit>> {
        public userData uid;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal HandleDeleteResultAsync(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        /// <summary>
        /// The code is forwarded unchanged, whether null or not, so the result handler alone
        /// decides how a failure is reported.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(int? error) {
            // disp() is called only when this continuation runs, that is, after the delete
            // computation has produced its code.
            FSharpAsync<Unit> a = disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> b = new SyncGroupDeleteResultHandler(uid, wndg, error);
            return AsyncPrimitives.MakeAsync(new AsyncBindUnitCompute(a, b));
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindUnitCompute, except the first step yields int?, which is handed
    /// to the binder; the whole computation still ends with unit.
    /// </summary>
    internal sealed class BindErrorCodeAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<int?> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int?, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindErrorCodeAsync(FSharpAsync<int?> computation, FSharpFunc<int?, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, int?>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the delete workflow, delayed by the click handler so that none of it runs until the
    /// workflow starts.
    /// </summary>
    internal sealed class DeleteSyncGroupAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public userData uid;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal DeleteSyncGroupAsync2(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // SelectedIndex -1 means no group is selected. The user gets an error box owned by the
            // window, and the workflow ends with an empty async without touching the list or
            // running the delete.
            if (wndg.lbGroups.SelectedIndex == -1) {
                MessageBoxUtils.showWithOwner(wndg, sd(Resource1.noSyncGroupSelected2), sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            } else {
                // The cast requires every list item to be a SimpleListItem of
                // getSyncGroupsOfUserResult. The item is captured here, so the prompt and the
                // delete use this same group.
                SimpleListItem<getSyncGroupsOfUserResult> dialogArg0 = (SimpleListItem<getSyncGroupsOfUserResult>)wndg.lbGroups.SelectedItem;
                // The {G} placeholder in the confirmation text is replaced by the group's name.
                // For a group named Work, the prompt shows Work where {G} stood.
                MessageBoxResult dialogResult = TaggerLibCSharp.MessageBox.Show(sd(Resource1.confirmDeleteRule).Replace("{G}", dialogArg0.Data.name), sd(Resource1.confirm), wndg, MessageBoxButton.OKCancel, false);
                MessageBoxResult resultMatchValue = dialogResult;
                FSharpAsync<Unit> clo3;
                switch (resultMatchValue) {
                    // Yes and OK both go ahead with the delete. Cancel, closing the box or any
                    // other result falls to default, which returns an empty async and leaves the
                    // list enabled.
                    case MessageBoxResult.Yes:
                    case MessageBoxResult.OK: {
                            // The list is disabled before the delete starts so that the selection
                            // cannot change while it runs. This method does not enable it again.
                            wndg.lbGroups.IsEnabled = false;
                            // Delay keeps RunDeleteSyncGroup from running until the bound
                            // computation is started, after the list has been disabled.
                            FSharpAsync<int?> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RunDeleteSyncGroup(uid, dialogArg0));
                            FSharpFunc<int?, FSharpAsync<Unit>> binder = new HandleDeleteResultAsync(uid, wndg);
                            clo3 = AsyncPrimitives.MakeAsync(new BindErrorCodeAsync(computation, binder));
                            break;
                        }

                    default:
                        clo3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                }

                return clo3;
            }
        }
    }

    /// <summary>
    /// Holds the user and window for the delete click; each click builds and starts a fresh
    /// workflow from them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class DeleteSyncGroupClickHandler {
        public userData uid;
        public wndManageSyncGroups wndg;

        public DeleteSyncGroupClickHandler(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        /// <summary>
        /// StartImmediate begins the workflow on the calling thread, so the selection check and
        /// message boxes run there. Exceptions other than cancellation are handled by
        /// catchAsyncExcAndShowCrashExceptCanceled, and null leaves the cancellation token at its
        /// default.
        /// </summary>
        internal void Invoke(object s, MouseButtonEventArgs ea) {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DeleteSyncGroupAsync2(uid, wndg));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Subscribe function for a TextBlock's MouseLeftButtonDown event. Together with
    /// RemoveMouseLeftButtonDownHandler it lets F# event code attach and detach a handler delegate.
    /// </summary>
    internal sealed class AddMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal AddMouseLeftButtonDownHandler(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            this.eventTarget.MouseLeftButtonDown += eventDelegate;
            // Unit is represented by null, which is how these FSharpFunc subclasses return
            // nothing.
            return null;
        }
    }

    /// <summary>
    /// The -= only detaches a handler if the delegate passed in equals the one that was added.
    /// </summary>
    internal sealed class RemoveMouseLeftButtonDownHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TextBlock eventTarget;

        [DebuggerNonUserCode]
        internal RemoveMouseLeftButtonDownHandler(TextBlock eventTarget) {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
            this.eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# function (sender, then event args, returning unit) to the two-argument
    /// shape that MouseButtonEventHandler needs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class CallbackMouseButtonHandler {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public CallbackMouseButtonHandler(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1) {
            // InvokeFast applies both arguments in one call instead of building the intermediate
            // partial application.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(this.callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Shared single instance. Each call wraps the callback in a new adapter, so two calls with the
    /// same callback give delegates with different targets, and those delegates do not compare
    /// equal for removal.
    /// </summary>
    internal sealed class MouseButtonHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
        internal static readonly MouseButtonHandlerFactory2 Instance = new MouseButtonHandlerFactory2();

        [DebuggerNonUserCode]
        internal MouseButtonHandlerFactory2() { }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
            MouseButtonEventHandler handler = new(new CallbackMouseButtonHandler(callback).Invoke);
            return handler;
        }
    }

    /// <summary>
    /// Given to onNewGroupClicked as its callback so that the group list in the window can be
    /// rebuilt for the same user.
    /// </summary>
    internal sealed class RebuildSyncGroupListAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public userData uid;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal RebuildSyncGroupListAsync(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        /// <summary>
        /// A new rebuild computation is created on each invocation from the stored window and user.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
            return rebuildSyncGroupListInManageGroupsWindow(this.wndg, this.uid);
        }
    }

    /// <summary>
    /// Primitive async step that completes at once by reporting unit success on the given context.
    /// </summary>
    internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal static readonly CompletedUnitAsync Completed = new CompletedUnitAsync();

        [DebuggerNonUserCode]
        internal CompletedUnitAsync() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the completed step, so binding to it adds a final step
    /// that only succeeds.
    /// </summary>
    internal sealed class CompletedUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal static readonly CompletedUnitAsyncFactory Instance = new CompletedUnitAsyncFactory();

        [DebuggerNonUserCode]
        internal CompletedUnitAsyncFactory() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg17) {
            return AsyncPrimitives.MakeAsync(CompletedUnitAsync.Completed);
        }
    }

    /// <summary>
    /// Unit-to-unit bind used by the new-group workflow to run onNewGroupClicked and then the
    /// completed step.
    /// </summary>
    internal sealed class UnitBindAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Body of the new-group workflow, delayed by its click handler.
    /// </summary>
    internal sealed class NewGroupClickedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public userData uid;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal NewGroupClickedAsync(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        /// <summary>
        /// The rebuild callback is handed to onNewGroupClicked rather than run here, so when the
        /// list is rebuilt depends on that flow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            FSharpFunc<Unit, FSharpAsync<Unit>> callback = new RebuildSyncGroupListAsync(this.uid, this.wndg);
            FSharpAsync<Unit> computation = onNewGroupClicked(callback, this.wndg);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = CompletedUnitAsyncFactory.Instance;
            return AsyncPrimitives.MakeAsync(new UnitBindAsync(computation, binder));
        }
    }

    /// <summary>
    /// Same start pattern as the delete click handler: delay the body, wrap it in the crash handler
    /// and start it on the calling thread.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class NewGroupClickHandler {
        public userData uid;
        public wndManageSyncGroups wndg;

        public NewGroupClickHandler(userData uid, wndManageSyncGroups wndg) {
            this.uid = uid;
            this.wndg = wndg;
        }

        internal void Invoke(object s, MouseButtonEventArgs ea) {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new NewGroupClickedAsync(this.uid, this.wndg));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        }
    }

    /// <summary>
    /// Completes at once with unit, in the same way as CompletedUnitAsync; it is the last step of
    /// the dialog chain.
    /// </summary>
    internal sealed class CompletedUnitAsyncState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal static readonly CompletedUnitAsyncState Instance = new CompletedUnitAsyncState();

        [DebuggerNonUserCode]
        internal CompletedUnitAsyncState() { }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Returns the completed step, which is bound after contWhenClosed in
    /// ShowManageGroupsDialogAsync.
    /// </summary>
    internal sealed class DelayedCompletedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal static readonly DelayedCompletedAsync Instance = new DelayedCompletedAsync();

        [DebuggerNonUserCode]
        internal DelayedCompletedAsync() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg20) {
            return AsyncPrimitives.MakeAsync(CompletedUnitAsyncState.Instance);
        }
    }

    /// <summary>
    /// Unit-to-unit bind that runs contWhenClosed's computation and then the completed step.
    /// </summary>
    internal sealed class UnitBindThenAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindThenAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second stage of the dialog chain: it shows the window and continues only after it closes.
    /// </summary>
    internal sealed class ShowManageGroupsDialogAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal ShowManageGroupsDialogAsync(FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed, wndManageSyncGroups wndg) {
            this.contWhenClosed = contWhenClosed;
            this.wndg = wndg;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg19) {
            // ShowDialog blocks this step until the window closes, so everything after it runs
            // once the user has finished with the window.
            bool? wndDialogResult = this.wndg.ShowDialog();
            // contWhenClosed is called with unit (null), and its async is bound ahead of the final
            // completed step.
            FSharpAsync<Unit> computation = this.contWhenClosed.Invoke(null);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = DelayedCompletedAsync.Instance;
            return AsyncPrimitives.MakeAsync(new UnitBindThenAsync(computation, binder));
        }
    }

    /// <summary>
    /// Unit-to-unit bind that runs the right-panel rebuild before the dialog stage.
    /// </summary>
    internal sealed class UnitBindStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// First stage of the dialog chain, holding the window and the continuation to run after it
    /// closes.
    /// </summary>
    internal sealed class SelectedRuleChangedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed;
        public wndManageSyncGroups wndg;

        [DebuggerNonUserCode]
        internal SelectedRuleChangedAsync(FSharpFunc<Unit, FSharpAsync<Unit>> contWhenClosed, wndManageSyncGroups wndg) {
            this.contWhenClosed = contWhenClosed;
            this.wndg = wndg;
        }

        /// <summary>
        /// Order matters: the right panel is rebuilt for the current selection before the window is
        /// shown modally, and contWhenClosed runs only after the window closes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg18) {
            FSharpAsync<Unit> computation = onSelectedRuleChangedRebuildRightPanel(this.wndg);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowManageGroupsDialogAsync(this.contWhenClosed, this.wndg);
            return AsyncPrimitives.MakeAsync(new UnitBindStepAsync(computation, binder));
        }
    }
}
