/*
 * Builds the F# async workflows behind the login window and the quick tabble-selector dialog, and
 * hands each real step to a closure object of this class. Most methods wrap a closure in
 * DefaultAsyncBuilder.Delay, so nothing runs until the returned async is started, and it runs
 * again on each start. The database- and login-creation methods first check a connection string
 * built from the window's text boxes. On a validation error they show a message box owned by the
 * login window, re-enable it and finish with an empty async; otherwise they bind the next async
 * step. Two exception handlers let SqlException or OperationCanceledException through to handling
 * and rethrow anything else.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Data.SqlClient;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TaggerLibCSharp;
using static dbFunctionsWithTransactions;

public static partial class mainSplit2
{
  /// <summary>
  /// Defers all work to DisposeThenLogin, which is given the shared result reference lUid, the
  /// window and the authentication result.
  /// </summary>
  internal static FSharpAsync<Unit> HandleLoginResultAsync(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, 
    resultTryLoginCommon authResult)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit2.DisposeThenLogin(lUid, wndLog, authResult));
  }

  /// <summary>
  /// Returns an async carrying the exception in two option layers, the same result type that
  /// TryLoginAsync returns.
  /// </summary>
  internal static FSharpAsync<FSharpOption<FSharpOption<Exception>>> WrapExceptionAsync(Exception e)
  {
    FSharpOption<Exception> some = FSharpOption<Exception>.Some(e);
    // Some(Some(e)): the exception is always present in both layers here.
    FSharpOption<FSharpOption<Exception>> some1 = FSharpOption<FSharpOption<Exception>>.Some(some);
    return AsyncPrimitives.MakeAsync<FSharpOption<FSharpOption<Exception>>>(new mainSplit2.ReturnValue(some1));
  }

  /// <summary>
  /// Only builds a delayed workflow around LogSeparatorThenLaunch with the window and the argument
  /// string; nothing runs until it is started.
  /// </summary>
  internal static FSharpAsync<FSharpOption<FSharpOption<Exception>>> TryLoginAsync(wndLogin wndLog, string arg)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpOption<Exception>>>(
        new mainSplit2.LogSeparatorThenLaunch(wndLog, arg));
  }

  /// <summary>
  /// Runs the logLocal step for the window, then continues with CompletedUnitAsync2; the logged
  /// text is the fixed "Error info".
  /// </summary>
  internal static FSharpAsync<Unit> ShowLoginErrorAsync2(wndLogin wndLog, Exception error)
  {
    FSharpAsync<Unit> unit = logLocal("Error info", wndLog);
    // A shared singleton continuation, so no closure is allocated for each call.
    FSharpFunc<Unit, FSharpAsync<Unit>> completed = mainSplit2.CompletedUnitAsync2.Instance;
    return AsyncPrimitives.MakeAsync<Unit>(
        new mainSplit2.UnitBindSecondStep(unit, completed));
  }

  /// <summary>
  /// The isAzure flag is passed to LoginValidationAsync unchanged; this method adds no branching of
  /// its own.
  /// </summary>
  internal static FSharpAsync<Unit> CreateLoginForUserAsync(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, 
    bool isAzure)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new mainSplit2.LoginValidationAsync(lUid, wndLog, isAzure));
  }

  internal static FSharpAsync<Unit> CreateUserDatabaseAsync(wndLogin wndLog, bool isAzure)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new mainSplit2.AzureFlagContinuation(wndLog, isAzure));
  }

  /// <summary>
  /// conStringSenzaDb must be the Ok case: it is cast without checking its tag, and any other case
  /// throws InvalidCastException at the cast.
  /// </summary>
  internal static FSharpAsync<Unit> CreateDatabaseWithConnectionAsync(wndLogin wndLog, string dbnameChosen,
    bool createLoginWithRestrictedPermissions, createConnectionStringResult conStringSenzaDb, Unit unitVar)
  {
    createConnectionStringResult.Ok csrOk = (createConnectionStringResult.Ok) conStringSenzaDb;
    string str1 = csrOk.item;
    // Builds a second connection string that names dbnameChosen, using the server, sa login and sa
    // password boxes from the Azure create-database section.
    createConnectionStringResult connectionStringResult = mainSplit2.createConnectionString(false, dbnameChosen, true,
        setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase, wndLog.txtCreateDbServerAddressAzure.Text,
        wndLog.txtCreateDbSaUsernameAzure.Text, wndLog.txtCreateDbSaPwdAzure.Password);
    // Each invalid tag shows its own localized message and re-enables the window so the input can
    // be corrected. The async returned then completes at once without creating anything.
    switch (connectionStringResult.Tag)
    {
      case createConnectionStringResult.Tags.InvalidSqlSaPwdNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.sqlSaPwdNotSpecified2), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidDbNameNotValid:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidSqlSaLoginNameNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.sqlSaLoginNameNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidServerNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // Any tag not matched above is treated as Ok and cast; a tag that is not Ok would make the
      // cast throw.
      default:
        createConnectionStringResult.Ok csrOk1 = (createConnectionStringResult.Ok) connectionStringResult;
        string str2 = csrOk1.item;
        // The string that names the database goes inside NewCdbwAzure, and the first connection
        // string, built without the database, is passed separately as str1.
        FSharpAsync<createDbResult> fSharpAsync = mainSplit2.createDbCommon(createDbWhere.NewCdbwAzure(str2), true,
            str1, dbnameChosen, wndLog, createLoginWithRestrictedPermissions);
        // The creation result is passed to HandleCreateDbResult only after createDbCommon's async
        // has finished.
        FSharpFunc<createDbResult, FSharpAsync<Unit>> handleResult = new mainSplit2.HandleCreateDbResult(wndLog);
        return AsyncPrimitives.MakeAsync<Unit>(
            new mainSplit2.AsyncBindCreateDbStep(fSharpAsync, handleResult));
    }
  }

  /// <summary>
  /// Only SqlException is handled: the disp step runs first and SqlErrorNotifier is then bound with
  /// the window and the exception.
  /// </summary>
  internal static FSharpAsync<Unit> HandleSqlExceptionAsync(wndLogin wndLog, Exception error)
  {
    if (error is SqlException)
    {
      SqlException ex = (SqlException) error;
      FSharpAsync<Unit> fSharpAsync = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> notifier = new mainSplit2.SqlErrorNotifier(wndLog, ex);
      return AsyncPrimitives.MakeAsync<Unit>(
          new mainSplit2.BindErrorComputation(fSharpAsync, notifier));
    }
    // Rethrows any other exception with its original stack trace kept, not reset as a plain throw
    // would do.
    ExceptionDispatchInfo.Capture(error).Throw();
    // Never reached, because Throw does not return, but C# requires a return statement on this
    // path.
    return (FSharpAsync<Unit>) null;
  }

  /// <summary>
  /// Builds the LAN login with restricted permissions. A blank name or password box falls back to
  /// the database name, so database "tags1" with both boxes blank gives login "tags1" and password
  /// "tags1".
  /// </summary>
  internal static FSharpAsync<Unit> CreateRestrictedLoginAsync(
    FSharpRef<FSharpOption<showWndLoginResult>> lUid, 
    wndLogin wndLog, string nameEmail, string pwd, Unit unitVar)
  {
    string text = wndLog.txtCreateUserDatabaseName.Text;
    string str1 = (string.IsNullOrWhiteSpace(wndLog.txtLanCreateUserSqlLoginWithRestrictedPermName.Text)
        ? text
        : wndLog.txtLanCreateUserSqlLoginWithRestrictedPermName.Text);
    string str2 = (string.IsNullOrWhiteSpace(wndLog.txtLanCreateUserSqlLoginWithRestrictedPermPwd.Password)
        ? text
        : wndLog.txtLanCreateUserSqlLoginWithRestrictedPermPwd.Password);
    // Uses the LAN server address box and the chosen restricted credentials, not the sa
    // credentials used in CreateDatabaseWithConnectionAsync.
    createConnectionStringResult connectionStringResult = mainSplit2.createConnectionString(false,
        text, true, setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase, wndLog.txtCreateUserDbServerAddress.Text, str1, str2);
    switch (connectionStringResult.Tag)
    {
      // The messages here are about the restricted login, even though the tag names refer to sa.
      // The database-name and server messages match the Azure create-database path.
      case createConnectionStringResult.Tags.InvalidSqlSaPwdNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.loginWithRestrictedPermsPwdNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidDbNameNotValid:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidSqlSaLoginNameNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.loginWithRestrictedPermissionsNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidServerNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      default:
        createConnectionStringResult.Ok csrOk = (createConnectionStringResult.Ok) connectionStringResult;
        string str3 = csrOk.item;
        // The new connection string is handed to Tabbles_decl.critSec first, and DelayedCreateUser
        // is bound after it, so user creation starts only once that step has finished.
        FSharpAsync<Unit> fSharpAsync = Tabbles_decl.critSec<Unit>(
            new mainSplit2.SetDirectConnectionString(str3));
        FSharpFunc<Unit, FSharpAsync<Unit>> createUser = new mainSplit2.DelayedCreateUser(lUid, wndLog, nameEmail, pwd);
        return AsyncPrimitives.MakeAsync<Unit>(
            new mainSplit2.BindUnitSequence(fSharpAsync, createUser));
    }
  }

  /// <summary>
  /// Has the same shape as HandleSqlExceptionAsync, but uses ShowSqlErrorAsync and AsyncBindStep3
  /// as its continuation pair.
  /// </summary>
  internal static FSharpAsync<Unit> HandleSqlExceptionRetryAsync(wndLogin wndLog, Exception error)
  {
    if (error is SqlException)
    {
      SqlException ex = (SqlException) error;
      FSharpAsync<Unit> fSharpAsync = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> showError = new mainSplit2.ShowSqlErrorAsync(wndLog, ex);
      return AsyncPrimitives.MakeAsync<Unit>(
          new mainSplit2.AsyncBindStep3(fSharpAsync, showError));
    }
    ExceptionDispatchInfo.Capture(error).Throw();
    return (FSharpAsync<Unit>) null;
  }

  /// <summary>
  /// Azure counterpart of CreateRestrictedLoginAsync. It reads the Azure database, login and server
  /// boxes; a blank login name still falls back to the database name.
  /// </summary>
  internal static FSharpAsync<Unit> CreateRestrictedLoginAzureAsync(
    FSharpRef<FSharpOption<showWndLoginResult>> lUid, 
    wndLogin wndLog, string nameEmail, string pwd, Unit unitVar)
  {
    string text = wndLog.txtCreateUserDatabaseNameAzure.Text;
    string str1 = (string.IsNullOrWhiteSpace(wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermName.Text)
        ? text
        : wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermName.Text);
    // Unlike the LAN path, a blank password box gives a fixed literal string instead of the
    // database name.
    string str2 = (string.IsNullOrWhiteSpace(wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermPwd.Password)
        ? "<restricted-login-password>"
        : wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermPwd.Password);
    createConnectionStringResult connectionStringResult = mainSplit2.createConnectionString(false,
        text, true, setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase, wndLog.txtCreateUserDbServerAddressAzure.Text,
        str1, str2);
    switch (connectionStringResult.Tag)
    {
      case createConnectionStringResult.Tags.InvalidSqlSaPwdNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.loginWithRestrictedPermsPwdNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidDbNameNotValid:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidSqlSaLoginNameNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.loginWithRestrictedPermissionsNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      case createConnectionStringResult.Tags.InvalidServerNotSpecified:
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog,
            Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
        wndLog.IsEnabled = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      default:
        createConnectionStringResult.Ok csrOk = (createConnectionStringResult.Ok) connectionStringResult;
        string str3 = csrOk.item;
        // Like the LAN path, the connection-string step runs first and LoginAttempt is bound only
        // after it completes.
        FSharpAsync<Unit> fSharpAsync = Tabbles_decl.critSec<Unit>(
            new mainSplit2.SetDirectConnectionString2(str3));
        FSharpFunc<Unit, FSharpAsync<Unit>> loginAttempt = new mainSplit2.LoginAttempt(lUid, wndLog, nameEmail, pwd);
        return AsyncPrimitives.MakeAsync<Unit>(
            new mainSplit2.AsyncBindThen2(fSharpAsync, loginAttempt));
    }
  }

  /// <summary>
  /// Public entry point: a delayed workflow around the shared ShowLoginAndReturnUid instance, whose
  /// result is an optional showWndLoginResult.
  /// </summary>
  public static FSharpAsync<FSharpOption<showWndLoginResult>> showWndLoginAndReturnUid()
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<showWndLoginResult>>(
        mainSplit2.ShowLoginAndReturnUid.Instance);  
  }
  
  /// <summary>
  /// The unit argument is ignored; only myUniqueId reaches UniqueIdCriticalSectionAsync.
  /// </summary>
  internal static FSharpAsync<Unit> QuickFillTreeAsync(long myUniqueId, Unit unitVar0)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new mainSplit2.UniqueIdCriticalSectionAsync(myUniqueId));
  }

  /// <summary>
  /// Cancellation of the quick-dialog tree fill is logged and ends as a normal, completed unit
  /// result.
  /// </summary>
  internal static FSharpAsync<Unit> HandleQuickFillCancelAsync(Exception error)
  {
    if (error is OperationCanceledException)
    {
      myLog.logPrint(" operation canceled - fill quick - tree", (object) null, false);
      // Returning Zero swallows the cancellation, so whatever awaits this async goes on as though
      // the fill succeeded.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
    // Every other exception is rethrown with its original stack trace kept.
    ExceptionDispatchInfo.Capture(error).Throw();
    return (FSharpAsync<Unit>) null;
  }

  /// <summary>
  /// The two curried parameters are the background fill routines for the tree and for the
  /// recent-tabbles list. They are stored in DelayedQuickDialog with the selector, window, arrange
  /// mode and id, and are not called here.
  /// </summary>
  internal static FSharpAsync<Unit> RebuildQuickDialogListAsync(
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
      FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData,
      FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector,
      FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window,
      FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView,
      FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort,
      FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string,
      FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg,
    uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm, long myUniqueId)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new mainSplit2.DelayedQuickDialog(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm,
            myUniqueId));
  }

  /// <summary>
  /// Public handler for text changes in the quick dialog. Unlike RebuildQuickDialogListAsync it
  /// takes no id. QuickFillWithNextId receives only the two fill routines, the selector, the window
  /// and the arrange mode.
  /// </summary>
  public static FSharpAsync<Unit> onTextChangedInQuickDialog_RebuildList<TDisableDropdown>(
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<Misc.che_cosa_sto_digitando_da_tastiera,
      FSharpFunc<Tabbles_decl.suggestedTabblesComputationResult, FSharpFunc<Tabbles_decl.userData,
      FSharpFunc<DispatcherPriority, FSharpFunc<TreeView, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector,
      FSharpFunc<bool, FSharpFunc<string, FSharpFunc<Misc.matching_criterion, FSharpFunc<Window,
      FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog, FSharpFunc<Style, FSharpFunc<Misc.QuickOpenDisableDropDownMenu,
      FSharpAsync<Unit>>>>>>>>>>>>>>>> quickFillTreeBg,
    FSharpFunc<FSharpFunc<Unit, FSharpAsync<Unit>>, FSharpFunc<DispatcherPriority, FSharpFunc<ListView,
      FSharpFunc<bool, FSharpFunc<WrapPanel, FSharpFunc<uc_quick_tabble_selector, FSharpFunc<Tabbles_decl.compact_sort,
      FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitData>, FSharpFunc<bool, FSharpFunc<string,
      FSharpFunc<Misc.matching_criterion, FSharpFunc<Window, FSharpFunc<Tabbles_decl.arrange_mode_quick_dialog,
      FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>>>>>>>>> riempi_lista_tabble_recenti_per_dialog_bg,
    uc_quick_tabble_selector ts, Window dialog_win, Tabbles_decl.arrange_mode_quick_dialog arm,
    TDisableDropdown disableDropdown)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
        new mainSplit2.QuickFillWithNextId(quickFillTreeBg, riempi_lista_tabble_recenti_per_dialog_bg, ts, dialog_win, arm));
  }
}
