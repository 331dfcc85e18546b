/*
 * Runs the login window's "create database" buttons, for a regular server and for Azure, and adds
 * users. Each click handler wraps its workflow in Delay and starts it at once, with an exception
 * wrapper. The workflow disables the window, sets the global mode to LAN and builds a connection
 * string from the form fields. If validation fails, it shows an error, re-enables the window and
 * ends. Otherwise the regular path awaits createDbCommon and binds the result to a handler, and
 * the Azure path hands over to CreateDatabaseWithConnectionAsync. The remaining closures attach
 * and detach Click handlers, adapt curried callbacks, report a created database and add a user
 * that yields its new id.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2
{
  internal sealed partial class CreateDbClickWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Disables the window first so the form cannot be edited or clicked again while the database
    /// is built. Every early exit below turns it back on.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((UIElement) this.wndLog).IsEnabled = false;
      // The global mode is set to LAN before validation, so it stays set even when a missing field
      // ends the workflow.
      Tabbles_decl.tabblesMode parent = Tabbles_decl.tabblesMode.TmLan;
      Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(parent);
      string dbName = this.wndLog.txtCreateDbDatabaseName.Text;
      // Compares the nullable IsChecked of the "login equal to database name" radio button with
      // true. The result is later passed as the last argument of createDbCommon.
      bool flag = Misc.nullEq<bool>(this.wndLog.rbCreateDbCreateLoginWithNameAndPwdEqualToDbName.IsChecked, true);
      bool forDb1 = this.wndLog.IsWindowsAuthChosenForCreateDb;
      // The third argument is the negation of the Windows-authentication choice. When Windows
      // authentication is chosen, false is passed; when it is not, true is passed, and the sa
      // username and password fields are supplied.
      mainSplit2.createConnectionStringResult connStrResult = mainSplit2.createConnectionString(false, dbName, !forDb1, mainSplit2.setTabblesAsDefaultDatabase.DoNotSetAnyDefaultDatabase_ItWontFindStoredProcedures, this.wndLog.txtCreateDbServerAddress.Text, this.wndLog.txtCreateDbSaUsername.Text, this.wndLog.txtCreateDbSaPwd.Password);
      // Only tag 0 falls through to the database step. Tags 1, 2 and 4 each get their own message.
      // Tag 3 and any tag not listed reach the default branch, which reports a missing sa
      // password.
      switch (connStrResult.Tag)
      {
        case 0:
          break;
        case 1:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          // Zero is an async that completes with unit and does nothing. The workflow ends here
          // without running createDbCommon.
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case 2:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.sqlSaLoginNameNotSpecified), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case 4:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        default:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.sqlSaPwdNotSpecified2), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // The cast is valid only because tag 0 is the sole case that breaks out of the switch; every
      // other tag has already returned.
      mainSplit2.createConnectionStringResult.Ok csrOk = (mainSplit2.createConnectionStringResult.Ok) connStrResult;
      string scsaSaConnStr = csrOk.item;
      // Reads the "do not create, initialise only" checkbox with the same nullable comparison. It
      // is passed to createDbCommon as its second argument, beside the non-local target.
      bool local = Misc.nullEq<bool>(this.wndLog.chkDoNotCreateDbButInitOnly.IsChecked, true);
      // The database step runs later, inside the bind below. This line only builds the async, and
      // the SQL work happens when that async is run.
      FSharpAsync<mainSplit2.createDbResult> computation = mainSplit2.createDbCommon(mainSplit2.createDbWhere.CdbwNonLocal, local, scsaSaConnStr, dbName, this.wndLog, flag);
      FSharpFunc<mainSplit2.createDbResult, FSharpAsync<Unit>> binder = (FSharpFunc<mainSplit2.createDbResult, FSharpAsync<Unit>>) new mainSplit2.CreateDbResultHandler2(this.wndLog);
      // MakeAsync wraps the bind so that the createDbCommon result flows into the
      // CreateDbResultHandler2 continuation within the same async activation.
      return (FSharpAsync<Unit>) AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.AsyncBindCreateDbWorkflow(computation, binder));
    }
  }

  /// <summary>
  /// Button Click handler for the regular create-database form. It holds only the window it works
  /// on.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CreateDbClickHandler
  {
    public wndLogin wndLog;

    public CreateDbClickHandler(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    /// <summary>
    /// Delay keeps the workflow body from running until the async starts. StartImmediate then
    /// starts it on the calling thread, which is the UI thread for a Click, so the first steps can
    /// touch controls directly.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2.CreateDbClickWorkflow(this.wndLog);
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(binder);
      // No cancellation token is given, so the default token is used. The wrapper is named to show
      // crash information for exceptions other than cancellation.
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), FSharpOption<CancellationToken>.None);
    }
  }

  /// <summary>
  /// Subscribe half of an add/remove pair over a Button's Click. It attaches whatever delegate it
  /// is given.
  /// </summary>
  [Serializable]
  internal sealed class AddClickHandler5 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal AddClickHandler5(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    /// <summary>
    /// Returns null as unit, as F# functions returning unit do.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe counterpart. Because -= removes a delegate by equality, it must receive the same
  /// delegate that was added, or nothing is detached.
  /// </summary>
  [Serializable]
  internal sealed class RemoveClickHandler5 : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal RemoveClickHandler5(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Holds a curried F# callback so it can serve as the target of a RoutedEventHandler delegate.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CallbackInvoker4
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public CallbackInvoker4(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// InvokeFast applies both arguments at once instead of calling the curried function twice. It
    /// discards the unit result.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless converter from a curried (sender, args) callback to a RoutedEventHandler. A single
  /// shared Instance is enough.
  /// </summary>
  [Serializable]
  internal sealed class CallbackHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal CallbackHandlerFactory2()
    {
    }

    public override RoutedEventHandler Invoke(
      FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Each call makes a new invoker and therefore a new delegate. Two conversions of the same
      // callback yield different delegates for removal purposes.
      return new RoutedEventHandler(new mainSplit2.CallbackInvoker4(callback).Invoke);
    }

    internal static readonly mainSplit2.CallbackHandlerFactory2 Instance = new mainSplit2.CallbackHandlerFactory2();
  }

  /// <summary>
  /// Continuation that runs after handleResultCreateDbWithDialogs, receiving the same
  /// createDbResult.
  /// </summary>
  [Serializable]
  internal sealed class CreateDbSuccessContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;
    public mainSplit2.createDbResult res;

    [DebuggerNonUserCode]
    internal CreateDbSuccessContinuation(wndLogin wndLog, mainSplit2.createDbResult res)
    {
      this.wndLog = wndLog;
      this.res = res;
    }

    /// <summary>
    /// Only tag 0 triggers the follow-up below. For any other tag this continuation completes
    /// without touching the window.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg42)
    {
      if (this.res.Tag == 0)
      {
        // Copies the Azure server address and database name into both the create-user tab and the
        // login tab, so neither has to be typed again.
        this.wndLog.txtCreateUserDbServerAddressAzure.Text = this.wndLog.txtCreateDbServerAddressAzure.Text;
        this.wndLog.txtCreateUserDatabaseNameAzure.Text = this.wndLog.txtCreateDbDatabaseNameAzure.Text;
        this.wndLog.txtLoginDbServerAddressAzure.Text = this.wndLog.txtCreateDbServerAddressAzure.Text;
        this.wndLog.txtLoginDatabaseNameAzure.Text = this.wndLog.txtCreateDbDatabaseNameAzure.Text;
        MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.tabblesDbCreated1), Tabbles_decl.sd(Resource1.success));
        // The create-user Azure tab is selected only after showWithOwner returns. The window is
        // re-enabled last, once the user is on the next tab.
        this.wndLog.tiCreateUserAzure.IsSelected = true;
        ((UIElement) this.wndLog).IsEnabled = true;
        return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Bind step for two unit asyncs: it runs computation and then feeds its unit result into binder.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // Bind runs the first async in ctxt and continues with the async returned by binder.
      // Exceptions and cancellation propagate through the same context.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Handles a finished create-database result. It first runs the dialog-showing handler and then
  /// the success continuation with the same result.
  /// </summary>
  [Serializable]
  internal sealed class HandleCreateDbResult : FSharpFunc<mainSplit2.createDbResult, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal HandleCreateDbResult(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    public override FSharpAsync<Unit> Invoke(mainSplit2.createDbResult res)
    {
      // The dialog step is ordered before the continuation, so the success follow-up only happens
      // after handleResultCreateDbWithDialogs completes.
      FSharpAsync<Unit> computation = mainSplit2.handleResultCreateDbWithDialogs(this.wndLog, res);
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2.CreateDbSuccessContinuation(this.wndLog, res);
      return (FSharpAsync<Unit>) AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new mainSplit2.AsyncBindStep2(computation, binder));
    }
  }

  /// <summary>
  /// Bind step that takes the createDbResult of one async and passes it to a binder producing a
  /// unit async.
  /// </summary>
  [Serializable]
  internal sealed class AsyncBindCreateDbStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<mainSplit2.createDbResult> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<mainSplit2.createDbResult, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal AsyncBindCreateDbStep(
      FSharpAsync<mainSplit2.createDbResult> computation,
      FSharpFunc<mainSplit2.createDbResult, FSharpAsync<Unit>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // The type arguments are the overall result (unit) followed by the intermediate result
      // (createDbResult).
      return AsyncPrimitives.Bind<Unit, mainSplit2.createDbResult>(ctxt, this.computation, this.binder);
    }
  }

  /// <summary>
  /// Azure version of the create-database workflow. It reads the Azure fields and has no
  /// Windows-authentication option.
  /// </summary>
  [Serializable]
  internal sealed class CreateDbAzureWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal CreateDbAzureWorkflow(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    /// <summary>
    /// Same order as the regular workflow: disable the window, set LAN mode, read the form and
    /// validate the connection string.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      ((UIElement) this.wndLog).IsEnabled = false;
      Tabbles_decl.tabblesMode parent = Tabbles_decl.tabblesMode.TmLan;
      Tabbles_decl.gTabblesMode = FSharpOption<Tabbles_decl.tabblesMode>.Some(parent);
      string dbName = this.wndLog.txtCreateDbDatabaseNameAzure.Text;
      bool flag = Misc.nullEq<bool>(this.wndLog.rbCreateDbCreateLoginWithNameAndPwdEqualToDbNameAzure.IsChecked, true);
      // Azure always passes true for this argument, where the regular path derives it from the
      // Windows-authentication choice.
      bool forDb1 = true;
      mainSplit2.createConnectionStringResult connStrResult = mainSplit2.createConnectionString(false, dbName, forDb1, mainSplit2.setTabblesAsDefaultDatabase.DoNotSetAnyDefaultDatabase_ItWontFindStoredProcedures, this.wndLog.txtCreateDbServerAddressAzure.Text, this.wndLog.txtCreateDbSaUsernameAzure.Text, this.wndLog.txtCreateDbSaPwdAzure.Password);
      // Tag mapping matches the regular path. Tag 0 continues, tags 1, 2 and 4 have specific
      // errors, and every other tag reports the sa password as missing.
      switch (connStrResult.Tag)
      {
        case 0:
          break;
        case 1:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.serverNotSpecified), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case 2:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.sqlSaLoginNameNotSpecified), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        case 4:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.dbNameInvalid), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        default:
          MessageBoxUtils.showWithOwner((Window) this.wndLog, Tabbles_decl.sd(Resource1.sqlSaPwdNotSpecified2), Tabbles_decl.sd(Resource1.error));
          ((UIElement) this.wndLog).IsEnabled = true;
          return (FSharpAsync<Unit>) ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      // Passes the whole validated result rather than the unwrapped string, plus null as the last
      // argument. The rest of the work, including re-enabling the window, happens in that call.
      return mainSplit2.CreateDatabaseWithConnectionAsync(this.wndLog, dbName, flag, connStrResult, null);
    }
  }

  /// <summary>
  /// Button Click handler for the Azure form. It starts CreateDbAzureWorkflow the same way the
  /// regular handler starts its workflow.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CreateDbAzureClickHandler
  {
    public wndLogin wndLog;

    public CreateDbAzureClickHandler(wndLogin wndLog)
    {
      this.wndLog = wndLog;
    }

    /// <summary>
    /// StartImmediate on the UI thread, with the same crash wrapper and no cancellation token as
    /// the regular handler.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>) new mainSplit2.CreateDbAzureWorkflow(this.wndLog);
      FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(binder);
      FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), FSharpOption<CancellationToken>.None);
    }
  }

  /// <summary>
  /// Subscribe half of the add/remove pair for the Azure button's Click.
  /// </summary>
  [Serializable]
  internal sealed class AddAzureClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal AddAzureClickHandler(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe half. It detaches only a delegate equal to one that was added.
  /// </summary>
  [Serializable]
  internal sealed class RemoveAzureClickHandler : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal RemoveAzureClickHandler(Button eventTarget)
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      this.eventTarget.Click -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Holds a curried callback as the target of a RoutedEventHandler for the Azure button.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class AzureCallbackInvoker
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public AzureCallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    /// <summary>
    /// Calls the curried callback with sender and args in one step and discards the unit result.
    /// </summary>
    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless converter used for the Azure button. The shared Instance avoids allocating a factory
  /// for each use.
  /// </summary>
  [Serializable]
  internal sealed class AzureCallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    [DebuggerNonUserCode]
    internal AzureCallbackHandlerFactory()
    {
    }

    public override RoutedEventHandler Invoke(
      FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      return new RoutedEventHandler(new mainSplit2.AzureCallbackInvoker(callback).Invoke);
    }

    internal static readonly mainSplit2.AzureCallbackHandlerFactory Instance = new mainSplit2.AzureCallbackHandlerFactory();
  }

  /// <summary>
  /// Closure that stores a captured connection string in a global setting.
  /// </summary>
  [Serializable]
  internal sealed class SetDirectConnectionString : FSharpFunc<Unit, Unit>
  {
    public string connLungoTimeout;

    [DebuggerNonUserCode]
    internal SetDirectConnectionString(string connLungoTimeout)
    {
      this.connLungoTimeout = connLungoTimeout;
    }

    /// <summary>
    /// Replaces any previous value of gConnectionStringToSqlDirect with Some of the captured
    /// string. Every later reader of that global sees the new string.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      configFile.gConnectionStringToSqlDirect = FSharpOption<string>.Some(this.connLungoTimeout);
      return (Unit) null;
    }
  }

  /// <summary>
  /// Async body that completes at once with a captured integer, without waiting on anything.
  /// </summary>
  [Serializable]
  internal sealed class IntSuccessResult : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int value;

    [DebuggerNonUserCode]
    internal IntSuccessResult(int value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      // Success hands the value straight to the continuation held by ctxt.
      return AsyncActivation<int>.Success(ctxt, this.value);
    }
  }

  /// <summary>
  /// Adds a user through the given data context and returns the new user's id as an async.
  /// </summary>
  [Serializable]
  internal sealed class AddUserWorkflow : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public string nameEmail;
    public string pwd;
    public tabblesEntities dbContext;

    [DebuggerNonUserCode]
    internal AddUserWorkflow(string nameEmail, string pwd, tabblesEntities dbContext)
    {
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.dbContext = dbContext;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      // addUser fills this through its ref parameter. It starts as null so the code can tell
      // whether an id came back.
      int? newUserId = null;
      // The call is synchronous and runs when the workflow starts. It passes two null strings, the
      // name/email, the password, the global confid flag and true.
      this.dbContext.addUser((string) null, (string) null, this.nameEmail, this.pwd, new bool?(Tabbles_decl.gIsConfid), new bool?(true), ref newUserId);
      // If addUser leaves the id null, .Value throws InvalidOperationException, and the returned
      // async fails with it instead of yielding an id.
      int value = newUserId.Value;
      // The id is already known here. The async only delivers it, so callers still bind it like
      // any other asynchronous result.
      return (FSharpAsync<int>) AsyncPrimitives.MakeAsync<int>((FSharpFunc<AsyncActivation<int>, AsyncReturn>) new mainSplit2.IntSuccessResult(value));
    }
  }

  /// <summary>
  /// Captures name/email and password, and produces a user-adding async for whatever data context
  /// it is given.
  /// </summary>
  [Serializable]
  internal sealed class AddUserFactory : FSharpFunc<tabblesEntities, FSharpAsync<int>>
  {
    public string nameEmail;
    public string pwd;

    [DebuggerNonUserCode]
    internal AddUserFactory(string nameEmail, string pwd)
    {
      this.nameEmail = nameEmail;
      this.pwd = pwd;
    }

    /// <summary>
    /// Delay means addUser is not called when the factory is applied, only when the returned async
    /// is run. Running that async twice adds the user twice.
    /// </summary>
    public override FSharpAsync<int> Invoke(tabblesEntities dd)
    {
      return (FSharpAsync<int>) ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<int>((FSharpFunc<Unit, FSharpAsync<int>>) new mainSplit2.AddUserWorkflow(this.nameEmail, this.pwd, dd));
    }
  }

  [Serializable]
  internal sealed partial class UnitActivationFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal UnitActivationFunc()
    {
    }

    /// <summary>
    /// Completes immediately with unit, giving an async that does no work.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, (Unit) null);
    }
  }
}
