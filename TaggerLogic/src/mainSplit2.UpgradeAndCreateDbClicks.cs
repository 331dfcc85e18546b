/*
 * Wires login-window button clicks to asynchronous database upgrade and creation work, using
 * hand-written F# closure classes as callbacks. AzureFlagContinuation reads the upgrade fields
 * from either the Azure or the LAN tab and builds a connection string. On success it chains a
 * critical-section upgrade into UpgradeDbContinuation2; otherwise it shows an error and re-enables
 * the window. The subscriber, unsubscriber and factory trios turn curried F# callbacks into
 * RoutedEventHandler delegates on Button.Click, and the two click handlers start
 * CreateUserDatabaseAsync. The create-database chain binds a createDbResult computation to dialog
 * handling and then to CreateDbContinuation, which fills other tabs on success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    internal sealed partial class AzureFlagContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs when this closure is applied to unit, and returns the async that either performs
        /// the upgrade or has already reported a validation error.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Blocks input while the request is validated and started. Each error branch sets this
            // back to true before returning; the Ok branch leaves the window disabled.
            wndLog.IsEnabled = false;
            // The global mode is set to LAN whether the Azure or the LAN tab supplied the
            // settings.
            Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmLan);

            // Each of the four inputs comes from the Azure tab when isAzure is true, otherwise
            // from the matching LAN tab control.
            string databaseName = isAzure
                ? wndLog.txtUpgradeDbDatabaseNameAzure.Text
                : wndLog.txtUpgradeDbDatabaseNameLan.Text;
            string dbServerAddress = isAzure
                ? wndLog.txtUpgradeDbServerAddressAzure.Text
                : wndLog.txtUpgradeDbServerAddressLan.Text;
            string saName = isAzure
                ? wndLog.txtUpgradeDbSaUsernameAzure.Text
                : wndLog.txtUpgradeDbSaUsernameLan.Text;
            // The password is read from a PasswordBox through its Password property rather than
            // Text.
            string saPwd = isAzure
                ? wndLog.txtUpgradeDbSaPwdAzure.Password
                : wndLog.txtUpgradeDbSaPwdLan.Password;

            // The third argument is always true for Azure. For LAN it is true only when Windows
            // authentication is not chosen, so LAN with Windows authentication passes false.
            createConnectionStringResult result = createConnectionString(
                false, databaseName, isAzure || !wndLog.IsWindowsAuthChosenForUpgradeDb,
                setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase,
                dbServerAddress, saName, saPwd);

            // Tag 0 carries the connection string; tags 1, 2 and 4 each map to a specific message,
            // and any other tag falls to default.
            switch (result.Tag)
            {
                case 0:
                    {
                        string connStr = ((createConnectionStringResult.Ok)result).item;
                        // critSec receives a CriticalSectionAction built from the connection
                        // string and returns an async. UpgradeDbContinuation2 keeps the window,
                        // database name and connection string for the work that follows.
                        FSharpAsync<Unit> upgrade = Tabbles_decl.critSec<Unit>(new CriticalSectionAction(connStr));
                        FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new UpgradeDbContinuation2(wndLog, databaseName, connStr);
                        // MakeAsync wraps AsyncUpgradeWorkflow, which holds the upgrade async and
                        // its continuation, into a single async returned to the caller.
                        return AsyncPrimitives.MakeAsync<Unit>(new AsyncUpgradeWorkflow(upgrade, continuation));
                    }

                case 1:
                    MessageBoxUtils.showWithOwner(
                        wndLog, Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
                    wndLog.IsEnabled = true;
                    // Zero is an async that completes at once with unit, so the caller can still
                    // await this branch.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                case 2:
                    MessageBoxUtils.showWithOwner(
                        wndLog, Tabbles_decl.sd(Resource1.sqlSaLoginNameNotSpecified), Tabbles_decl.sd(Resource1.error));
                    wndLog.IsEnabled = true;
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                case 4:
                    MessageBoxUtils.showWithOwner(
                        wndLog, Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
                    wndLog.IsEnabled = true;
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                // Any tag not handled above, including 3, shows the missing-password message.
                default:
                    MessageBoxUtils.showWithOwner(
                        wndLog, Tabbles_decl.sd(Resource1.sqlSaPwdNotSpecified2), Tabbles_decl.sd(Resource1.error));
                    wndLog.IsEnabled = true;
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Adds the given delegate to the captured button's Click event. It returns null because F#
    /// represents unit as null.
    /// </summary>
    [Serializable]
    internal sealed class ClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickSubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes the given delegate from the captured button's Click event, the counterpart of
    /// ClickSubscriber.
    /// </summary>
    [Serializable]
    internal sealed class ClickUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnsubscriber(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Gives a curried two-argument F# function a method with RoutedEventHandler's (sender, args)
    /// shape so it can back a delegate.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventCallbackAdapter
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            // InvokeFast applies both arguments in one call when the callback supports it, and
            // otherwise applies them one at a time.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventCallbackFactory
        : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventCallbackFactory()
        {
        }

        /// <summary>
        /// Each call creates a new adapter, so every returned delegate wraps its own callback.
        /// </summary>
        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackAdapter(callback).Invoke);
        }

        /// <summary>
        /// The factory holds no state, so one shared instance serves all callers.
        /// </summary>
        internal static readonly RoutedEventCallbackFactory Instance = new RoutedEventCallbackFactory();
    }

    /// <summary>
    /// Click handler that starts CreateUserDatabaseAsync with false for the captured window.
    /// </summary>
    [Serializable]
    internal sealed class WindowsAuthUpgradeClickHandler
    {
        public wndLogin wndLog;

        public WindowsAuthUpgradeClickHandler(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> upgrade = CreateUserDatabaseAsync(wndLog, false);
            // StartImmediate begins the work on the calling thread, normally the UI thread, until
            // the first asynchronous wait. The null argument means no cancellation token is
            // supplied.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(upgrade), null);
        }
    }

    /// <summary>
    /// Same add-to-Click behaviour as ClickSubscriber, kept as a separate class.
    /// </summary>
    [Serializable]
    internal sealed class ClickSubscriberAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickSubscriberAlt(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same remove-from-Click behaviour as ClickUnsubscriber.
    /// </summary>
    [Serializable]
    internal sealed class ClickUnsubscriberAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnsubscriberAlt(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter logic as RoutedEventCallbackAdapter, used by RoutedEventCallbackFactoryAlt.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventCallbackAdapterAlt
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackAdapterAlt(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// Same factory logic as RoutedEventCallbackFactory, but it builds
    /// RoutedEventCallbackAdapterAlt instances.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventCallbackFactoryAlt
        : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventCallbackFactoryAlt()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackAdapterAlt(callback).Invoke);
        }

        internal static readonly RoutedEventCallbackFactoryAlt Instance = new RoutedEventCallbackFactoryAlt();
    }

    /// <summary>
    /// Differs from WindowsAuthUpgradeClickHandler only in passing true to CreateUserDatabaseAsync.
    /// </summary>
    [Serializable]
    internal sealed class SqlAuthUpgradeClickHandler
    {
        public wndLogin wndLog;

        public SqlAuthUpgradeClickHandler(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            FSharpAsync<Unit> upgrade = CreateUserDatabaseAsync(wndLog, true);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(upgrade), null);
        }
    }

    /// <summary>
    /// A third identical pair of Click add and remove closures, followed by its own adapter and
    /// factory.
    /// </summary>
    [Serializable]
    internal sealed class ClickSubscriberThird : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickSubscriberThird(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class ClickUnsubscriberThird : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Button eventTarget;

        internal ClickUnsubscriberThird(Button eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            eventTarget.Click -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RoutedEventCallbackAdapterThird
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventCallbackAdapterThird(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    [Serializable]
    internal sealed class RoutedEventCallbackFactoryThird
        : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventCallbackFactoryThird()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventCallbackAdapterThird(callback).Invoke);
        }

        internal static readonly RoutedEventCallbackFactoryThird Instance = new RoutedEventCallbackFactoryThird();
    }

    /// <summary>
    /// Runs after the result dialogs, and acts on the window only when the creation result has tag
    /// 0.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        public createDbResult res;

        internal CreateDbContinuation(wndLogin wndLog, createDbResult res)
        {
            this.wndLog = wndLog;
            this.res = res;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Any non-zero tag returns without changes, so the window keeps its current enabled
            // state.
            if (res.Tag == 0)
            {
                // Copies the new server address and database name into the create-user and login
                // tabs, so those tabs already hold the values before they are shown.
                wndLog.txtCreateUserDbServerAddress.Text =
                    wndLog.txtCreateDbServerAddress.Text;
                wndLog.txtCreateUserDatabaseName.Text =
                    wndLog.txtCreateDbDatabaseName.Text;
                wndLog.txtLoginDbServerAddress.Text =
                    wndLog.txtCreateDbServerAddress.Text;
                wndLog.txtLoginDatabaseName.Text =
                    wndLog.txtCreateDbDatabaseName.Text;

                MessageBoxUtils.showWithOwner(
                    wndLog,
                    Tabbles_decl.sd(Resource1.tabblesDbCreated1), Tabbles_decl.sd(Resource1.success));

                // Switches to the LAN create-user tab and re-enables the window only after the
                // success message box closes.
                wndLog.tiCreateUserLan.IsSelected = true;
                wndLog.IsEnabled = true;
            }

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Body for MakeAsync. Bind runs computation, passes its unit result to binder, and continues
    /// with the async the binder returns under the same activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindWorkflow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class CreateDbResultHandler2 : FSharpFunc<createDbResult, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;

        internal CreateDbResultHandler2(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Builds an async that first shows the dialogs for res through
        /// handleResultCreateDbWithDialogs and then runs CreateDbContinuation on the same res.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(createDbResult res)
        {
            FSharpAsync<Unit> dialogs = handleResultCreateDbWithDialogs(wndLog, res);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new CreateDbContinuation(wndLog, res);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindWorkflow(dialogs, continuation));
        }
    }

    /// <summary>
    /// Like AsyncBindWorkflow, but the first computation yields a createDbResult, which Bind passes
    /// to the binder. The binder's type matches CreateDbResultHandler2.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindCreateDbWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<createDbResult> computation;
        public FSharpFunc<createDbResult, FSharpAsync<Unit>> binder;

        internal AsyncBindCreateDbWorkflow(
            FSharpAsync<createDbResult> computation,
            FSharpFunc<createDbResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, createDbResult>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CreateDbClickWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The captured login window, the only state this closure holds.
        /// </summary>
        public wndLogin wndLog;

        internal CreateDbClickWorkflow(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }
    }
}
