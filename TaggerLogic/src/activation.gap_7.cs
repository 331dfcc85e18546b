using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using TaggerLibCSharp.WebServActivation;
using static Tabbles_decl;
using activationResult = Misc.activationResult;

/// <summary>
/// The functions of the activation module that no file held: each one starts the closures that
/// carry its body.
/// </summary>
public static partial class activation
{
    /// <summary>
    /// Checks the user's licence: free licences need nothing; a paid one needs an activation
    /// response, stored for this machine or obtained from the activation web service, that
    /// matches the serial, the machine and its fingerprint.
    /// </summary>
    public static FSharpAsync<activationResult> doActivationOnCentralDb(userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<activationResult>(new PrepareActivation(uid));
    }

    /// <summary>
    /// Tells the user the outcome of the activation and does what follows from it.
    /// </summary>
    public static FSharpAsync<Unit> gestisciActivResult(activationResult activResult, userData uid)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ActivationResultHandler2(activResult, uid));
    }

    /// <summary>
    /// Runs the activation again after a failure and handles its outcome; the user leaves the loop
    /// by quitting the manual activation, which shuts the program down. The second argument is
    /// None at every caller.
    /// </summary>
    public static FSharpAsync<Unit> activationByDialog(userData uid, FSharpOption<string> unused)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(doActivationOnCentralDb(uid), FSharpFunc<activationResult, FSharpAsync<Unit>>.FromConverter(res => gestisciActivResult(res, uid)));
    }

    /// <summary>
    /// Reads the user's data again from the database and makes it the current user's.
    /// </summary>
    public static FSharpAsync<Unit> updateUidFromDb(string uname, string pwd)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(dbFunctionsWithTransactions.getUserDataOfUserIdRetryForever2(uname, pwd), FSharpFunc<FSharpOption<userData>, FSharpAsync<Unit>>.FromConverter(ud =>
        {
            if (ud != null)
            {
                Misc.gUid2 = ud;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }

    /// <summary>
    /// Frees the activation key on the activation server; the pair says whether it stayed taken
    /// because of a connection error or of another error.
    /// </summary>
    public static FSharpAsync<Tuple<bool, bool>> disattivaLicenzaServerCentrale(FSharpOption<string> activationKeyOld, FSharpOption<string> tabblesUserName, FSharpOption<string> windowsUsernameOld)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(new ActivateOperation(activationKeyOld, tabblesUserName, windowsUsernameOld));
    }

    /// <summary>
    /// Removes the current user's activation from the program's database and from the activation
    /// server.
    /// </summary>
    public static FSharpAsync<Tuple<bool, bool>> removeActivationInBothDatabasesForCurrentUser()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, bool>>(GetUidAndDeactivate.Instance);
    }

    /// <summary>
    /// Stores the accepted activation response for the user and this machine.
    /// </summary>
    internal static FSharpAsync<Unit> retrieveLicenseAndLogData(userData uid, string responseInserita)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SaveAcResponseAsync(uid, responseInserita));
    }

    /// <summary>
    /// True when the activation response was made for this serial, licence, machine, Windows
    /// user and hardware fingerprint.
    /// </summary>
    public static FSharpAsync<bool> isResponseValid0ASYNC(licenseData ld, int licComprata, string serialScrambled, string activationResponseScr)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ParseActivationResponse(ld, licComprata, serialScrambled, activationResponseScr));
    }

    /// <summary>
    /// Asks the activation server for a new activation, computing the fingerprint unless it is
    /// given.
    /// </summary>
    internal static FSharpAsync<activationResult> aclj(userData uid, licenseData ld, int licComprata, string serialScrambled, FSharpOption<string> fingerpr)
    {
        if (fingerpr != null)
        {
            return new FingerprintActivationAsync(uid, ld, licComprata, serialScrambled, getWebServiceActivationClient()).Invoke(fingerpr.Value);
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<activationResult>(new ActivationWorkflow(uid, ld, licComprata, serialScrambled));
    }

    public static ActivationClient getWebServiceActivationClient()
    {
        return new ActivationClient(new BasicHttpBinding { UseDefaultWebProxy = true }, new EndpointAddress("http://activation.example/ws-activation/ActivationServ.svc"));
    }

    /// <summary>
    /// The activation server could not be reached while freeing a key: the key stays taken
    /// because of the connection.
    /// </summary>
    internal static FSharpAsync<Tuple<bool, bool>> acle(Exception x)
    {
        myLog.logPrint("deactivate license error: " + x.Message, null, false);
        return AsyncPrimitives.MakeAsync<Tuple<bool, bool>>(new TupleResult(new Tuple<bool, bool>(true, false)));
    }

    internal sealed partial class TupleResult
    {
        public override AsyncReturn Invoke(AsyncActivation<Tuple<bool, bool>> ctxt)
        {
            return AsyncActivation<Tuple<bool, bool>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The activation server answered without an error. Its answer carries no activation response
    /// that this client can read, so the serial is not activated by it.
    /// </summary>
    internal static FSharpAsync<activationResult> tryActivateSerial_withAnswer(userData uid, ActivationResult ret, FSharpOption<string> unused)
    {
        myLog.logPrint("activation: the server's answer holds no activation response for " + uid.udUserName, null, false);
        return AsyncPrimitives.MakeAsync<activationResult>(new ActivationResultReturn3(activationResult.ArsFailLicenseTypeNotManaged));
    }

    /// <summary>
    /// The activation server could not be reached: the user activates by hand, entering the
    /// response that the vendor gives for the request code shown.
    /// </summary>
    internal static FSharpAsync<activationResult> handleActivationErrorASYNC(userData uid, licenseData ld, int licComprata, string serialScrambled, string fingerpr, Exception x)
    {
        myLog.logPrint("activation web service error: " + x.Message, null, false);
        return AsyncPrimitives.MakeAsync<activationResult>(new BindDialogResultAsync(disp(), FSharpFunc<Unit, FSharpAsync<activationResult>>.FromConverter(unitVar =>
        {
            wndActivationManual wndActiv = new wndActivationManual();
            FSharpRef<bool> activatedSuccessfully = new FSharpRef<bool>(false);
            wndActiv.txtRequest.Text = string.Join("§", serialScrambled, Environment.MachineName, Environment.UserName, fingerpr, licComprata.ToString());
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AttachClickHandler(wndActiv.btnOk), new DetachClickHandler(wndActiv.btnOk), RoutedEventHandlerFactory.Instance)
                .AddHandler(new RoutedEventHandler(new ValidateResponseClickHandler(uid, ld, licComprata, serialScrambled, wndActiv, activatedSuccessfully).Invoke));
            // The button that removes the activations of the account is looked up by name: a
            // window without it offers no removal.
            Button btnRemoveActivations = wndActiv.FindName("btnRemoveActivations") as Button;
            if (btnRemoveActivations != null)
            {
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AttachButtonClickHandler(btnRemoveActivations), new DetachButtonClickHandler(btnRemoveActivations), CallbackHandlerFactory.Instance)
                    .AddHandler(new RoutedEventHandler(new ActivationRemoveHandler(wndActiv).Invoke));
            }
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new AttachButtonClickSubscriber(wndActiv.btnQuit), new DetachButtonClickSubscriber(wndActiv.btnQuit), DelegateCallbackHandlerFactory.Instance)
                .AddHandler(new RoutedEventHandler(new CloseWindowHandler(wndActiv).Invoke));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<activationResult>(new ShowActivationDialogAsync(wndActiv, activatedSuccessfully));
        })));
    }
}
