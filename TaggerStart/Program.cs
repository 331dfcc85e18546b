// The start of the program: one instance runs at a time; it creates the WPF application, joins the
// handlers that nothing else sets, and hands over to the program's own start-up sequence in
// TaggerLogic: settings, command line, splash, login (which connects to the database), then the
// main window, the file panels and the hidden window.
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.VisualBasic.ApplicationServices;

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        new SingleInstance().Run(args);
    }

    // A later launch hands its command line to the running instance, as onStartupNextInstance expects.
    private sealed class SingleInstance : WindowsFormsApplicationBase
    {
        public SingleInstance()
        {
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            Application app = new Application { ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown };
            Tabbles_decl.gContextOfDispatcher = new DispatcherSynchronizationContext(app.Dispatcher);
            Tabbles_logic.registerGlobalFunctions(app);
            FSharpList<string> args = ListModule.OfSeq(e.CommandLine);
            app.Startup += (sender, ea) => FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(StartUp(app, args)), null);
            app.Run();
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(Tabbles_logic.onStartupNextInstance(e)), null);
        }
    }

    // Settings and command line first; a launch that only hands on its arguments ends there. Then
    // the splash and the login; the program ends when the user gives up the login. An error on the way
    // shows the crash window, as at the program's other entry points.
    private static FSharpAsync<Unit> StartUp(Application app, FSharpList<string> args)
    {
        FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return b.Bind(configFile.load(), Then<Misc.connectionInfoFromConfig>(config =>
            b.Bind(Tabbles_logic.manageCommandLine(args), Then<Tabbles_logic.manageCommandLineResult>(mcl =>
            {
                if (!mcl.IsMclOk)
                {
                    app.Shutdown();
                    return b.Zero();
                }
                dbFunctionsWithTransactions.gSplashScreen = new TaggerLibCSharp.wndSplash();
                dbFunctionsWithTransactions.gSplashScreen.Show();
                return b.Bind(SavedLogin(config), Then<FSharpOption<dbFunctionsWithTransactions.authResult>>(auth =>
                    b.Bind(Tabbles_logic.showLoginDialogAndCheckDbVersion2(Tabbles_logic.tabblesStartupResult.Success, auth),
                    Then<FSharpOption<Tabbles_decl.userData>>(uid =>
                    {
                        if (uid == null)
                        {
                            app.Shutdown();
                            return b.Zero();
                        }
                        return Tabbles_logic.continueAfterValidLogin(uid.Value);
                    }))));
            }))));
    }

    // The user and password of the settings file, with its connection, are checked as the login
    // window checks them, in the mode of the last session (LAN when none is saved); a valid pair logs in
    // without the window, any other answer opens it.
    private static FSharpAsync<FSharpOption<dbFunctionsWithTransactions.authResult>> SavedLogin(Misc.connectionInfoFromConfig config)
    {
        FSharpAsyncBuilder b = ExtraTopLevelOperators.DefaultAsyncBuilder;
        if (config.cifUsername == null || config.cifPassword == null || config.cifConnectionStringToSqlDirect == null)
        {
            return b.Return<FSharpOption<dbFunctionsWithTransactions.authResult>>(null);
        }
        return b.Bind(dbFunctionsWithTransactions.dbGetUserIdOfNameAndPwd_timeoutBreve(config.cifUsername.Value, config.cifPassword.Value, Tabbles_decl.gTabblesMode == null ? Tabbles_decl.tabblesMode.TmLan : Tabbles_decl.gTabblesMode.Value),
            FSharpFunc<dbFunctionsWithTransactions.authResult, FSharpAsync<FSharpOption<dbFunctionsWithTransactions.authResult>>>.FromConverter(auth =>
                b.Return(FSharpOption<dbFunctionsWithTransactions.authResult>.Some(auth))));
    }

    private static FSharpFunc<T, FSharpAsync<Unit>> Then<T>(Func<T, FSharpAsync<Unit>> f)
    {
        return FSharpFunc<T, FSharpAsync<Unit>>.FromConverter(new Converter<T, FSharpAsync<Unit>>(f));
    }
}
