/*
 * Runs the cloud login that starts from a button click, built as a chain of F# async closures.
 * CloudLoginStart switches the global mode to cloud, disables the login window, reads the
 * credentials and asks a web service for database connection data. ConnectionStringContinuation
 * then either turns that data into a SQL Server connection string and hands it to the common login
 * step, or re-enables the window and shows an error. The small Bind and Binding classes each run
 * one async computation and pass its result to the next continuation. The remaining classes adapt
 * F# curried callbacks to a TextBlock mouse event and link up the steps that upgrade the database
 * and then dispatch.
 */
using CrashReport.TabblesServ;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
    internal sealed partial class ConnectionStringContinuation : FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Tests the result's union case in order: GcsOk, GcsErrorOther, then the two proxy or
        /// endpoint cases together. Any case not matched above falls through to the timeout message
        /// at the end.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(getConnectionStringResult mconn)
        {
            var ok = mconn as getConnectionStringResult.GcsOk;
            if (ok != null)
            {
                Tabbles4CloudSqlServerData gottenCloudSqlServerInformation = ok.Item;
                myLog.logPrint("success retrieving sql server address for tabbles cloud", null, false);
                // Built through the builder, so a value containing ';' or '=' is quoted and stays a
                // single keyword value.
                string cs = new System.Data.SqlClient.SqlConnectionStringBuilder { DataSource = gottenCloudSqlServerInformation.SqlServerAddress, PersistSecurityInfo = true,
                            InitialCatalog = gottenCloudSqlServerInformation.SqlServerDatabaseName,
                            UserID = gottenCloudSqlServerInformation.SqlLoginName,
                            Password = gottenCloudSqlServerInformation.SqlLoginPassword }.ConnectionString;
                // The trimmed credentials captured by CloudLoginStart are passed here together
                // with the cloud mode. This branch does not re-enable the window.
                FSharpAsync<resultTryLoginCommon> resTryLoginCommon =
                    tryLoginCommonLanAndCloudAfterLoginBtnClicked_silent2(cs, sytadorUserNameEmail, sytadorPassword, Tabbles_decl.tabblesMode.TmCloud);
                // The handler receives the same lUid reference cell and window that
                // CloudLoginStart was built with.
                FSharpFunc<resultTryLoginCommon, FSharpAsync<Unit>> onLoginResult = new LoginResultHandler3(lUid, wndLog);
                // The returned async runs the login first and then feeds its resultTryLoginCommon
                // to onLoginResult.
                return AsyncPrimitives.MakeAsync<Unit>(new TryLoginBindStep(resTryLoginCommon, onLoginResult));
            }

            var errorOther = mconn as getConnectionStringResult.GcsErrorOther;
            if (errorOther != null)
            {
                Exception e = errorOther.Item;
                myLog.logPrint("Error getConnectionStringFromWebService: " + Tabbles_decl.stringOfException(e), null, false);
                // CloudLoginStart disabled the window before the web call, so every failure branch
                // re-enables it first; otherwise the user could not retry.
                wndLog.IsEnabled = true;
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.unexpectedErrorWebService), Tabbles_decl.sd(Resource1.error));
                // Zero is an already-completed unit async, so the workflow ends here without
                // further steps.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            var proxyBlocked = mconn as getConnectionStringResult.GcsProxyBlocked;
            var endpointNotFound = mconn as getConnectionStringResult.GcsEndpointNotFoundMaybeFirewallToWebService;
            if (proxyBlocked != null || endpointNotFound != null)
            {
                // Both union cases carry a string, and exactly one of the two casts is non-null
                // here; the proxy case is checked first.
                string proxyName = proxyBlocked != null ? proxyBlocked.Item : endpointNotFound.Item;
                wndLog.IsEnabled = true;
                // The {A} token in the localized message is replaced by that string. For example,
                // an Item of "proxy1" makes "...{A}..." read "...proxy1...".
                MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.cannotRetrieveInfoAboutTheServerCloud).Replace("{A}", proxyName),
                    Tabbles_decl.sd(Resource1.error));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Reached for every remaining case and reported as a web service timeout.
            wndLog.IsEnabled = true;
            MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.timeoutWebService), Tabbles_decl.sd(Resource1.error));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// The async body that runs the connection-string lookup and then continues with the
    /// continuation's own async inside the same activation context.
    /// </summary>
    [Serializable]
    internal sealed class BindConnectionStringAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<getConnectionStringResult> computation;
        public FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> binder;

        internal BindConnectionStringAsync(FSharpAsync<getConnectionStringResult> computation, FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts the computation in ctxt and passes its result to binder. Exceptions and
            // cancellation travel through ctxt as in any F# async.
            return AsyncPrimitives.Bind<Unit, getConnectionStringResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// The delayed body of the login workflow, holding the reference cell and window that the
    /// result handlers later need.
    /// </summary>
    [Serializable]
    internal sealed class CloudLoginStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;

        internal CloudLoginStart(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The mode is set before any network work, so it stays cloud even when a later step
            // fails.
            Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(Tabbles_decl.tabblesMode.TmCloud);
            // Disabling the window blocks repeated clicks while the async chain is pending. Only
            // the failure branches of ConnectionStringContinuation undo this.
            wndLog.IsEnabled = false;
            string tabblesUserNameEmail = wndLog.txtLoginUserEmailCloud.Text.Trim();
            // Trim also strips leading and trailing spaces from the password itself.
            string password = wndLog.txtLoginPasswordWeb.Password.Trim();
            // This only builds the async; nothing is sent until the returned workflow is bound and
            // run.
            FSharpAsync<getConnectionStringResult> mconn = getConnectionStringFromWebService();
            FSharpFunc<getConnectionStringResult, FSharpAsync<Unit>> onConnectionString =
                new ConnectionStringContinuation(lUid, wndLog, tabblesUserNameEmail, password);
            return AsyncPrimitives.MakeAsync<Unit>(new BindConnectionStringAsync(mconn, onConnectionString));
        }
    }

    /// <summary>
    /// Holds the state a click needs and starts a fresh login workflow on each click.
    /// </summary>
    [Serializable]
    internal sealed class LoginButtonClickHandler
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public wndLogin wndLog;

        public LoginButtonClickHandler(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Delay defers CloudLoginStart.Invoke until the async actually starts, so the window
            // is read at that moment and not at construction.
            FSharpAsync<Unit> loginAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CloudLoginStart(lUid, wndLog));
            // StartImmediate runs on the calling thread until the first asynchronous wait, so the
            // reads and writes on wndLog in CloudLoginStart happen on the UI thread that raised
            // the click.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(loginAsync), null);
        }
    }

    /// <summary>
    /// One of two functions that attach or detach a delegate on the same TextBlock's
    /// MouseLeftButtonDown event. They are used as an add/remove pair.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal MouseDownSubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown += eventDelegate;
            // F# represents the unit value as null, so returning null is the unit result.
            return null;
        }
    }

    [Serializable]
    internal sealed class MouseDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextBlock eventTarget;

        internal MouseDownUnsubscriber(TextBlock eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Wraps a curried F# callback so that it can stand behind a MouseButtonEventHandler delegate.
    /// </summary>
    [Serializable]
    internal sealed class MouseEventForwarder
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseEventForwarder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object delegateArg0, MouseButtonEventArgs delegateArg1)
        {
            // InvokeFast applies both curried arguments in a single call instead of building an
            // intermediate partial function.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, delegateArg0, delegateArg1);
        }
    }

    /// <summary>
    /// A stateless converter from an F# callback to a WPF delegate. It is shared through Instance,
    /// and each call builds a new forwarder.
    /// </summary>
    [Serializable]
    internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseEventForwarder(callback).Invoke);
        }

        internal static readonly MouseHandlerFactory Instance = new MouseHandlerFactory();
    }

    /// <summary>
    /// A mouse handler that ignores its arguments, shows an informational popup and then opens a
    /// fixed video link in the browser.
    /// </summary>
    internal static class YoutubeLinkHandler
    {
        internal static void Invoke(object s, MouseButtonEventArgs ea)
        {
            popup.showPopupNoLists(Tabbles_decl.sd(Resource1.infoShort), Tabbles_decl.sd(Resource1.startingBrowser), Tabbles_decl.popupKind.PkNormal, Misc.popupColor.PopupColorNormal);
            Tabbles_decl.openUrlInBrowserSafe("https://www.youtube.com/watch?v=3VJZYJ_3yVA");
        }
    }

    /// <summary>
    /// When invoked, it stores the long-timeout connection string as the global direct SQL
    /// connection string and replaces any earlier value.
    /// </summary>
    [Serializable]
    internal sealed class CriticalSectionAction : FSharpFunc<Unit, Unit>
    {
        public string conStringToUpgradeDbTimeoutLungo;

        internal CriticalSectionAction(string conStringToUpgradeDbTimeoutLungo)
        {
            this.conStringToUpgradeDbTimeoutLungo = conStringToUpgradeDbTimeoutLungo;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            configFile.gConnectionStringToSqlDirect = FSharpOption<string>.Some(conStringToUpgradeDbTimeoutLungo);
            return null;
        }
    }

    [Serializable]
    internal sealed partial class UpgradeDbContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        /// <summary>
        /// The upgrade outcome, captured so that it can be acted on after the dispatch step has
        /// finished.
        /// </summary>
        public upgradeDbResult res;

        internal UpgradeDbContinuation(wndLogin wndLog, upgradeDbResult res)
        {
            this.wndLog = wndLog;
            this.res = res;
        }
    }

    /// <summary>
    /// Runs the dispatch async and then the continuation that carries the upgrade result.
    /// </summary>
    [Serializable]
    internal sealed class PrepareUpgradeBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal PrepareUpgradeBinding(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class UpgradeResultHandler : FSharpFunc<upgradeDbResult, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;

        internal UpgradeResultHandler(wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Chains three stages: the upgrade result arrives here, Tabbles_decl.disp() runs next, and
        /// only after it completes is UpgradeDbContinuation invoked with the same result.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(upgradeDbResult res)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> afterDispatch = new UpgradeDbContinuation(wndLog, res);
            return AsyncPrimitives.MakeAsync<Unit>(new PrepareUpgradeBinding(computation, afterDispatch));
        }
    }

    /// <summary>
    /// Binds the upgrade computation to UpgradeResultHandler so that its upgradeDbResult flows on.
    /// </summary>
    [Serializable]
    internal sealed class BindUpgradeResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<upgradeDbResult> computation;
        public FSharpFunc<upgradeDbResult, FSharpAsync<Unit>> binder;

        internal BindUpgradeResultAsync(FSharpAsync<upgradeDbResult> computation, FSharpFunc<upgradeDbResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, upgradeDbResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starts the database upgrade for dbname using the long-timeout connection string, with the
    /// login window as owner.
    /// </summary>
    [Serializable]
    internal sealed class UpgradeDbContinuation2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        public string dbname;
        public string conStringToUpgradeDbTimeoutLungo;

        internal UpgradeDbContinuation2(wndLogin wndLog, string dbname, string conStringToUpgradeDbTimeoutLungo)
        {
            this.wndLog = wndLog;
            this.dbname = dbname;
            this.conStringToUpgradeDbTimeoutLungo = conStringToUpgradeDbTimeoutLungo;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The window is passed as Some(wndLog), so upgradeDbCore receives an owner window
            // rather than None.
            FSharpAsync<upgradeDbResult> upgrade = upgradeDbCore(FSharpOption<Window>.Some(wndLog), conStringToUpgradeDbTimeoutLungo, dbname);
            FSharpFunc<upgradeDbResult, FSharpAsync<Unit>> onResult = new UpgradeResultHandler(wndLog);
            // The workflow finishes only after the upgrade, the dispatch and UpgradeDbContinuation
            // have all run.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUpgradeResultAsync(upgrade, onResult));
        }
    }

    /// <summary>
    /// Has the same shape as PrepareUpgradeBinding: it runs a unit async and then the given unit
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUpgradeWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncUpgradeWorkflow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class AzureFlagContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wndLogin wndLog;
        /// <summary>
        /// Captured when the continuation is built and read later when the continuation runs.
        /// </summary>
        public bool isAzure;

        internal AzureFlagContinuation(wndLogin wndLog, bool isAzure)
        {
            this.wndLog = wndLog;
            this.isAzure = isAzure;
        }
    }
}
