/*
 * Builds the login and quick-drawing steps as hand-written F# async closures: each class stores
 * its inputs in fields, and its Invoke either builds the next step or hands a computation and a
 * continuation to AsyncPrimitives. Showing the login window starts at ShowLoginAndReturnUid, which
 * runs Tabbles_decl.disp() and then ShowLoginWindowStep; that step prepares a wndLogin and
 * continues into LoginWindowBody. A click on the login button runs LoginSubmit on the UI thread
 * through StartImmediate, and LoginAttempt wraps the user-creation step so that its exceptions go
 * to the SQL retry handler. One FSharpRef cell, lUid, is passed to the login closures so that they
 * all share one result slot.
 */
using System;
using System.Windows.Controls.Primitives;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System.Windows;
using static Tabbles_decl;
using System.Data.SqlClient;
using TaggerLibCSharp;
using static TaggerLibCSharp.MessageBoxUtils;
using System.Windows.Controls;
using static System.Windows.Input.Mouse;
using System.Windows.Input;

public static partial class mainSplit2
{
    /// <summary>
    /// Binds one Unit async to a continuation: AsyncPrimitives.Bind runs computation in the given
    /// activation context, then calls binder with its result to get the next async to run.
    /// </summary>
    internal sealed class AsyncBindStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Exception filter for TryLoginWindow. F# TryWith treats Some as "handled by this async" and
    /// None as "rethrow".
    /// </summary>
    internal sealed class LoginFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginFailureHandler(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Always returns Some, so every exception is handled by
            // HandleSqlExceptionRetryAsync and none passes on to the caller's
            // handler.
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleSqlExceptionRetryAsync(wndLog, x));
        }
    }

    /// <summary>
    /// Runs computation under try-with, so an exception from any of its steps reaches
    /// LoginFailureHandler instead of the caller.
    /// </summary>
    internal sealed class TryLoginWindow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public TaggerLibCSharp.wndLogin wndLog;
        public FSharpAsync<Unit> computation;

        internal TryLoginWindow(TaggerLibCSharp.wndLogin wndLog, FSharpAsync<Unit> computation)
        {
            this.wndLog = wndLog;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new LoginFailureHandler(wndLog));
        }
    }

    internal sealed class LoginAttempt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;
        public string nameEmail;
        public string pwd;

        /// <summary>
        /// nameEmail and pwd are passed unchanged to CreateUserWithBackgroundAsync when the delayed
        /// step runs.
        /// </summary>
        internal LoginAttempt(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, string nameEmail, string pwd)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg50)
        {
            // Delay postpones building CreateUserWithBackgroundAsync until the async actually
            // starts, so calling Invoke only assembles the workflow and does no work yet.
            var varDelay = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new CreateUserWithBackgroundAsync(lUid, wndLog, nameEmail, pwd));
            return AsyncPrimitives.MakeAsync<Unit>(new TryLoginWindow(wndLog, varDelay));
        }
    }

    /// <summary>
    /// Same bind shape as AsyncBindStep3: computation runs first, and its Unit result is fed to
    /// binder.
    /// </summary>
    internal sealed class AsyncBindThen2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindThen2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class LoginSubmit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginSubmit(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The window is disabled first, so a second click cannot start another submit while
            // this one is pending; of the paths in this method, only the empty-email one
            // re-enables it.
            wndLog.IsEnabled = false;
            // The mode is set before validation, so even a rejected submit leaves gTabblesMode as
            // TmLan. ShowLoginWindowStep reads this value to choose the tab the next time it
            // builds a login window.
            gTabblesMode = FSharpOption<tabblesMode>.Some(tabblesMode.TmLan);

            // Both values are trimmed, so an email made only of spaces counts as empty, and spaces
            // around the password are dropped.
            string email = wndLog.txtCreateUserEmailAzure.Text.Trim();
            string passw = wndLog.txtCreateUserPasswordAzure.Password.Trim();

            if (email == "")
            {
                TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, sd(TaggerLibCSharp.Resource1.emailNotSpecified), sd(TaggerLibCSharp.Resource1.error));
                wndLog.IsEnabled = true;
                // Zero is an already-completed Unit async, so the click's workflow ends here
                // without reaching the Azure login step.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The window stays disabled on this path; the last argument is passed as null.
            return CreateRestrictedLoginAzureAsync(lUid, wndLog, email, passw, null);
        }
    }

    internal sealed class LoginButtonClickHandler2
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;

        public LoginButtonClickHandler2(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }

        internal void Invoke(object s, RoutedEventArgs ea)
        {
            // Because of Delay, LoginSubmit, including the disabling of the window, runs only when
            // the async starts, not when the click handler builds it.
            FSharpAsync<Unit> async = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoginSubmit(lUid, wndLog));

            // StartImmediate begins the workflow on the calling UI thread, so the WPF controls
            // that LoginSubmit reads are accessed from their owning thread. The wrapper routes
            // exceptions from the workflow through Misc.catchAsyncExcAndShowCrashExceptCanceled.
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(async), null);
        }
    }

    /// <summary>
    /// An async that completes at once with the stored option, without waiting on anything.
    /// </summary>
    internal sealed class ResultValue : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>, AsyncReturn>
    {
        public FSharpOption<dbFunctionsWithTransactions.showWndLoginResult> value;

        internal ResultValue(FSharpOption<dbFunctionsWithTransactions.showWndLoginResult> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> ctxt)
        {
            return AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>.Success(ctxt, value);
        }
    }

    internal sealed partial class LoginWindowBody : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>>
    {
        /// <summary>
        /// The same FSharpRef instance that ShowLoginAndReturnUid created, so writes made through
        /// it are visible to every closure holding it.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
        public TaggerLibCSharp.wndLogin wndLog;

        internal LoginWindowBody(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog)
        {
            this.lUid = lUid;
            this.wndLog = wndLog;
        }
    }

    /// <summary>
    /// A continuation that ignores its Unit input and returns the same prebuilt async each time.
    /// This lets an already-built computation serve as the second half of a Bind.
    /// </summary>
    internal sealed class ReturnComputation5 : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>>
    {
        public FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> computation2;

        internal ReturnComputation5(FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, whose Unit result is discarded by part2. The overall result is the option
    /// produced by part2's async.
    /// </summary>
    internal sealed class BindLoginResult : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> part2;

        internal BindLoginResult(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed class ShowLoginWindowStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>>
    {
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

        internal ShowLoginWindowStep(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
        {
            this.lUid = lUid;
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> Invoke(Unit _arg1)
        {
            // The splash screen text is updated before the login window is created.
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = sd(TaggerLibCSharp.Resource1.showingLoginWindow);

            // A new wndLogin is created on each call. The defaults below are set before a tab is
            // selected, so they apply whichever tab ends up active.
            var logWin = new TaggerLibCSharp.wndLogin();

            logWin.txtLogLocal.Visibility = System.Windows.Visibility.Collapsed;
            logWin.IsWindowsAuthChosenForCreateDb = true;
            logWin.IsWindowsAuthChosenForUpgradeDb = true;
            logWin.rbCreateDbCreateLoginWithNameAndPwdEqualToDbName.IsChecked = true;
            logWin.chkDoNotCreateDbButInitOnly.IsChecked = false;

            FSharpAsync<Unit> computation;
            // Tag follows the case order of the tabblesMode union. Tag 0 selects the web tab, Tag
            // 1 the LAN tab, and any other tag the local tab; an unset mode (null, i.e. None) also
            // selects local. Each branch sets computation to Zero, so the first half of the bind
            // only sequences the steps.
            var localVar1 = gTabblesMode;
            if (localVar1 != null)
            {
                FSharpOption<tabblesMode> item = localVar1;
                switch (item.Value.Tag)
                {
                    case 0:
                        logWin.tiTabblesWeb.IsSelected = true;
                        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    case 1:
                        logWin.tiTabblesLan.IsSelected = true;
                        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                    default:
                        logWin.tiTabblesLocal.IsSelected = true;
                        computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        break;
                }
            }
            else
            {
                logWin.tiTabblesLocal.IsSelected = true;
                computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpAsync<Unit> arg1 = computation;

            // LoginWindowBody is delayed, so its body runs only after arg1 has completed inside
            // the bind below, not while this method runs.
            var w1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>(new LoginWindowBody(lUid, logWin));

            FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> part2 = new ReturnComputation5(w1);

            // After the already-complete arg1, part2 hands back w1. The window result is therefore
            // whatever LoginWindowBody's async produces.
            return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>(new BindLoginResult(arg1, part2));
        }
    }

    internal sealed class BindLoginResultAsync2 : FSharpFunc<AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> binder;

        internal BindLoginResultAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Same pattern as BindLoginResult: a Unit step, then a continuation whose option result
        /// becomes the result of the whole async.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ShowLoginAndReturnUid : FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>>
    {
        internal ShowLoginAndReturnUid()
        {
        }

        public override FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> Invoke(Unit unitVar)
        {
            myLog.logPrint("showWndLoginAndReturnUid ", null, false);

            // A new cell starting at None (null) is made on each invocation, so each showing of
            // the login window gets a fresh result slot.
            var wndc = new FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>(null);

            // Binding disp() to f4 makes ShowLoginWindowStep, and with it the window creation,
            // wait until disp() has completed.
            var computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>> f4 = new ShowLoginWindowStep(wndc);

            return AsyncPrimitives.MakeAsync<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>>(new BindLoginResultAsync2(computation, f4));
        }

        /// <summary>
        /// The closure holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly ShowLoginAndReturnUid Instance = new ShowLoginAndReturnUid();
    }

    internal sealed class EntitledThreadProvider : FSharpFunc<Unit, FSharpOption<long>>
    {
        internal EntitledThreadProvider()
        {
        }

        /// <summary>
        /// Reads the global each time it is invoked. The value therefore reflects which id is
        /// entitled when the step runs, not when the closure was created.
        /// </summary>
        public override FSharpOption<long> Invoke(Unit unitVar0)
        {
            return Misc.gThreadEntitledToDrawQuick;
        }

        internal static readonly EntitledThreadProvider Instance = new EntitledThreadProvider();
    }

    internal sealed class DrawQuickCheck : FSharpFunc<FSharpOption<long>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The id this drawing attempt compares against the globally entitled id.
        /// </summary>
        public long myUniqueId;

        internal DrawQuickCheck(long myUniqueId)
        {
            this.myUniqueId = myUniqueId;
        }

        /// <summary>
        /// Example: with myUniqueId 7, an entitled value of Some 9 throws
        /// OperationCanceledException and ends this workflow, while Some 7 continues with Zero.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<long> threadCheHaIlDiritto)
        {
            // None means no thread has been given the right to draw, and this case is passed to
            // fail2 before Zero is returned.
            if (threadCheHaIlDiritto == null)
            {
                fail2<Unit>("impossibile: nessun thread ha il diritto di disegnare la quick");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else if (threadCheHaIlDiritto.Value != myUniqueId)
                throw new System.OperationCanceledException();

            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    internal sealed partial class AsyncBindLongOption : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// computation yields the entitled id, and binder, such as DrawQuickCheck, decides from it
        /// whether drawing continues.
        /// </summary>
        public FSharpAsync<FSharpOption<long>> computation;
        public FSharpFunc<FSharpOption<long>, FSharpAsync<Unit>> binder;

        internal AsyncBindLongOption(FSharpAsync<FSharpOption<long>> computation, FSharpFunc<FSharpOption<long>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
