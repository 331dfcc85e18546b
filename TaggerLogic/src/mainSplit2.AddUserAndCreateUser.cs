/*
 * Builds, out of small function objects, an F# async workflow that creates a user through the
 * addUser stored procedure and then acts on the error code it returns.
 * CreateUserWithBackgroundAsync awaits Tabbles_decl.bg() and then CreateUserAsync, which runs the
 * procedure via sqlServerInterop.execStoredProcWithLinqAux and binds its int result to
 * LoginResultHandler5. That handler awaits Tabbles_decl.disp() and then ShowLoginErrorAsync. For
 * code 0, ShowLoginErrorAsync copies the create-user fields into the login fields and continues
 * into CreateLoginForUserAsync. The same wndLogin and the same lUid ref cell are passed unchanged
 * through every stage. Small helpers attach or detach Button.Click handlers, adapt curried
 * callbacks to RoutedEventHandler, and set the global direct SQL connection string.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static dbFunctionsWithTransactions;

public static partial class mainSplit2
{
  /// <summary>
  /// Click handler that builds the create-user workflow from the captured lUid cell and window and
  /// starts it from the event.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class LoginButtonHandler
  {
    /// <summary>
    /// Shared mutable cell that the login step may fill. It is passed through every stage so CreateLoginForUserAsync
    /// receives the same reference.
    /// </summary>
    public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

    /// <summary>
    /// Window whose controls the later stages read and write; it is also the owner of the message
    /// boxes they show.
    /// </summary>
    public wndLogin wndLog;

    internal LoginButtonHandler(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog) : base()
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
    }

    /// <summary>
    /// Delay means the CreateUserLanCommand body only runs once the async starts, not when it is
    /// built. StartImmediate starts it synchronously on the calling thread, and the null argument
    /// leaves the cancellation token unset. The computation is first passed through
    /// Misc.catchAsyncExcAndShowCrashExceptCanceled, so every run goes through that wrapper.
    /// </summary>
    internal void Invoke(object s, RoutedEventArgs ea)
    {
        FSharpAsync<Unit> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new mainSplit2.CreateUserLanCommand(lUid, wndLog));
        Microsoft.FSharp.Control.FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }
  }

  /// <summary>
  /// F# function that subscribes a given RoutedEventHandler to the captured button's Click event
  /// and returns unit as null.
  /// </summary>
  [Serializable]
  internal sealed class ClickHandlerAdder : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ClickHandlerAdder(Button eventTarget) : base()
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      // The same delegate instance must later reach ClickHandlerRemover, because `-=` only
      // detaches a delegate equal to one that was added.
      eventTarget.Click += eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Counterpart of ClickHandlerAdder that unsubscribes the given delegate from the captured
  /// button's Click event.
  /// </summary>
  [Serializable]
  internal sealed class ClickHandlerRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Button eventTarget;

    [DebuggerNonUserCode]
    internal ClickHandlerRemover(Button eventTarget) : base()
    {
      this.eventTarget = eventTarget;
    }

    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      // If the delegate was never added, or is a different instance, this removal changes nothing.
      eventTarget.Click -= eventDelegate;
      return null;
    }
  }

  /// <summary>
  /// Bridges a curried F# callback (sender, then args) to the two-argument shape that
  /// RoutedEventHandler needs.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [SpecialName]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class RoutedCallbackAdapter
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    internal RoutedCallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) : base()
    {
      this.callback = callback;
    }

    internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1)
    {
      // InvokeFast passes both arguments in one call instead of applying the curried function
      // twice.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Single shared instance that turns a curried callback into a RoutedEventHandler.
  /// </summary>
  [Serializable]
  internal sealed class RoutedCallbackFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal static readonly RoutedCallbackFactory Instance;

    [DebuggerNonUserCode]
    internal RoutedCallbackFactory() : base()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Each call makes a new adapter and delegate. Two calls with the same callback therefore
      // give unequal handlers, and detaching needs the handler returned by the call that attached
      // it.
      return new RoutedEventHandler(new RoutedCallbackAdapter(callback).Invoke);
    }

    static RoutedCallbackFactory()
    {
      Instance = new RoutedCallbackFactory();
    }
  }

  /// <summary>
  /// Deferred action that replaces the global direct SQL connection string with the captured one.
  /// </summary>
  [Serializable]
  internal sealed class SetDirectConnectionString2 : FSharpFunc<Unit, Unit>
  {
    public string connStrTimeoutLungo;
    [DebuggerNonUserCode]
    internal SetDirectConnectionString2(string connStrTimeoutLungo) : base()
    {
      this.connStrTimeoutLungo = connStrTimeoutLungo;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Stores Some of the captured string. Any code that reads
      // configFile.gConnectionStringToSqlDirect afterwards sees this value, and a null argument is
      // stored as Some(null).
      configFile.gConnectionStringToSqlDirect = FSharpOption<string>.Some(connStrTimeoutLungo);
      return null;
    }
  }

  /// <summary>
  /// Async body that completes at once with the captured int. AddUserComputation uses it to return
  /// the procedure's output code.
  /// </summary>
  [Serializable]
  internal sealed class SuccessResult2 : FSharpFunc<AsyncActivation<int>, AsyncReturn>
  {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int value;
      [DebuggerNonUserCode]
      internal SuccessResult2(int value) : base()
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
    {
      return AsyncActivation<int>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Deferred body that calls the addUser stored procedure on a given entities context and yields
  /// its output code.
  /// </summary>
  [Serializable]
  internal sealed class AddUserComputation : FSharpFunc<Unit, FSharpAsync<int>>
  {
    public string nameEmail;

    public string pwd;

    public Db.tabblesEntities database;

    [DebuggerNonUserCode]
    internal AddUserComputation(string nameEmail, string pwd, Db.tabblesEntities database) : base()
    {
      this.nameEmail = nameEmail;
      this.pwd = pwd;
      this.database = database;
    }

    public override FSharpAsync<int> Invoke(Unit unitVar)
    {
      int? num2 = default;
      // The first two arguments are passed as null. The confidentiality flag is read from
      // Tabbles_decl.gIsConfid at the moment this runs, and num2 receives the procedure's output
      // value by reference.
      int num = database.addUser(null, null, nameEmail, pwd, new bool?(Tabbles_decl.gIsConfid), new bool?(true), ref num2);
      // Reading .Value on a null output throws InvalidOperationException. That exception then
      // travels out of the workflow instead of producing a code.
      int num3 = num2.Value;
      // Wraps the code in an already completed async so LoginResultHandler5 can bind to it. For
      // example, a code of 1 makes ShowLoginErrorAsync report a duplicate email.
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<int>(new SuccessResult2(num3));
    }
  }

  /// <summary>
  /// Takes the entities context that execStoredProcWithLinqAux supplies and returns a delayed
  /// addUser call for that context.
  /// </summary>
  [Serializable]
  internal sealed class AddUserDelayed : FSharpFunc<Db.tabblesEntities, FSharpAsync<int>>
  {
    public string nameEmail;

    public string pwd;

    [DebuggerNonUserCode]
    internal AddUserDelayed(string nameEmail, string pwd) : base()
    {
      this.nameEmail = nameEmail;
      this.pwd = pwd;
    }

    public override FSharpAsync<int> Invoke(Db.tabblesEntities dd)
    {
      // Delay keeps the stored procedure from running here. It runs only when the returned async
      // is started, using the context passed in as dd.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AddUserComputation(nameEmail, pwd, dd));
    }
  }

  /// <summary>
  /// Async body that succeeds immediately with unit. It is shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    internal static readonly CompletedUnitAsync3 Instance;

    [DebuggerNonUserCode]
    internal CompletedUnitAsync3() : base()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }

    static CompletedUnitAsync3()
    {
      Instance = new CompletedUnitAsync3();
    }
  }

  /// <summary>
  /// No-op continuation used after CreateLoginForUserAsync; for any input it returns the completed
  /// unit async.
  /// </summary>
  [Serializable]
  internal sealed class UnitAsyncFactory4 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    internal static readonly UnitAsyncFactory4 Instance;

    [DebuggerNonUserCode]
    internal UnitAsyncFactory4() : base()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg54)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(CompletedUnitAsync3.Instance);
    }

    static UnitAsyncFactory4()
    {
      Instance = new UnitAsyncFactory4();
    }
  }

  /// <summary>
  /// Runs computation, then passes its unit result to binder, inside the caller's async context.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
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
  /// Continuation that maps the addUser output code to a UI reaction on wndLog, or to the login
  /// step for code 0.
  /// </summary>
  [Serializable]
  internal sealed class ShowLoginErrorAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpOption<showWndLoginResult>> lUid;
      public wndLogin wndLog;
      public int err;
      [DebuggerNonUserCode]
    internal ShowLoginErrorAsync(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, int err) : base()
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
      this.err = err;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg53)
    {
      // Codes 1 and 2 take the same path: the window is re-enabled and the same existing-email
      // message is shown.
      if (err == 1)
      {
        wndLog.IsEnabled = true;
        TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(Resource1.error));
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        if (err == 2)
        {
          wndLog.IsEnabled = true;
          TaggerLibCSharp.MessageBoxUtils.showWithOwner(wndLog, Tabbles_decl.sd(Resource1.thereIsAlreadyAUserWithThatEmail), Tabbles_decl.sd(Resource1.error));
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          if (err == 3)
          {
            // Codes 3 and 4 go to Tabbles_decl.fail2 with a fixed text. The Zero() after it is
            // only reached if fail2 returns.
            Tabbles_decl.fail2<Unit>("superuser not found - impossible because superuser info not passed - vfjnjgfgfsj");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          }
          else
          {
            if (err == 4)
            {
              Tabbles_decl.fail2<Unit>("you are not superuser - impossible because superuser info not passed - vfjhghgnjsj");
              return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
              if (err == 0)
              {
                // Each create-user field is copied into its login-tab counterpart so that
                // CreateLoginForUserAsync works from the values just registered. The restricted
                // SQL login name and password map to the login tab's database login fields.
                wndLog.txtLoginUserEmailAzure.Text = wndLog.txtCreateUserEmailAzure.Text;
                wndLog.txtLoginPasswordAzure.Password = wndLog.txtCreateUserPasswordAzure.Password;
                wndLog.txtLoginDbServerAddressAzure.Text = wndLog.txtCreateUserDbServerAddressAzure.Text;
                wndLog.txtLoginDatabaseNameAzure.Text = wndLog.txtCreateUserDatabaseNameAzure.Text;
                wndLog.txtLoginDatabaseLoginNameAzure.Text = wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermName.Text;
                wndLog.txtLoginDatabaseLoginPwdAzure.Password = wndLog.txtAzureCreateUserSqlLoginWithRestrictedPermPwd.Password;
                // The login tab is selected before CreateLoginForUserAsync runs, so the user sees the tab being used.
                wndLog.tiLoginAzure.IsSelected = true;
                // Passes the same lUid cell received from the click handler, so a result stored by
                // the login step is visible to whoever created the cell.
                FSharpAsync<Unit> login = mainSplit2.CreateLoginForUserAsync(lUid, wndLog, true);
                FSharpFunc<Unit, FSharpAsync<Unit>> afterLogin = UnitAsyncFactory4.Instance;
                // Runs the login and then the no-op continuation, completing with unit. Any
                // exception from CreateLoginForUserAsync flows out to the outer crash wrapper.
                return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync3(login, afterLogin));
            }
              else
              {
                  // Any code other than 0 to 4, such as -1 or 5, ends up here.
                  Tabbles_decl.fail2<Unit>("unamanaged err bgmgtfjgr8f48f4");
                  return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Runs computation, then binder. LoginResultHandler5 uses it to order disp() before
  /// ShowLoginErrorAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitChainAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindUnitChainAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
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
  /// Receives the int code from the stored procedure step and builds the UI-reaction stage for it.
  /// </summary>
  [Serializable]
  internal sealed class LoginResultHandler5 : FSharpFunc<int, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

    public wndLogin wndLog;

    [DebuggerNonUserCode]
    internal LoginResultHandler5(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog) : base()
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
    }

    public override FSharpAsync<Unit> Invoke(int err)
    {
      // ShowLoginErrorAsync reads and writes WPF controls, so it is placed after the computation
      // returned by disp().
      FSharpAsync<Unit> computation = Tabbles_decl.disp();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowLoginErrorAsync(lUid, wndLog, err);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindUnitChainAsync(computation, binder));
    }
  }

  /// <summary>
  /// Bind step whose first computation yields an int and whose continuation turns that int into a
  /// unit async.
  /// </summary>
  [Serializable]
  internal sealed class BindIntAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<int> computation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<int, FSharpAsync<Unit>> binder;

    [DebuggerNonUserCode]
    internal BindIntAsync(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder) : base()
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Stage that runs the addUser procedure and hands the resulting code to LoginResultHandler5.
  /// </summary>
  [Serializable]
  internal sealed class CreateUserAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpOption<showWndLoginResult>> lUid;
      public wndLogin wndLog;
      public string nameEmail;
      public string pwd;
      [DebuggerNonUserCode]
    internal CreateUserAsync(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, string pwd) : base()
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg51)
    {
      FSharpFunc<Db.tabblesEntities, FSharpAsync<int>> addUser = new AddUserDelayed(nameEmail, pwd);
      // The connection string is fetched when this stage runs, not when the object is built. A
      // global change made before that moment is therefore used.
      FSharpAsync<int> FSharpAsync2 = sqlServerInterop.execStoredProcWithLinqAux(true, configFile.getConnectionStringSqlDirect(), addUser);
      FSharpFunc<int, FSharpAsync<Unit>> resultHandler = new LoginResultHandler5(lUid, wndLog);
      // Nothing here catches errors. Exceptions from the procedure call or from reading the output
      // value pass straight up to the outer wrapper.
      FSharpAsync<Unit> FSharpAsync3 = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindIntAsync(FSharpAsync2, resultHandler));
      return FSharpAsync3;
    }
  }

  /// <summary>
  /// Bind step that awaits the bg() computation and then continues into CreateUserAsync.
  /// </summary>
  [Serializable]
  internal sealed class BindUnitSequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
    internal BindUnitSequenceAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base()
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
  /// Entry stage of the create-user chain; it carries the email and password to the later stages.
  /// </summary>
  [Serializable]
  internal sealed class CreateUserWithBackgroundAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpRef<FSharpOption<showWndLoginResult>> lUid;

    public wndLogin wndLog;

    public string nameEmail;

    public string pwd;

    [DebuggerNonUserCode]
    internal CreateUserWithBackgroundAsync(FSharpRef<FSharpOption<showWndLoginResult>> lUid, wndLogin wndLog, string nameEmail, string pwd) : base()
    {
      this.lUid = lUid;
      this.wndLog = wndLog;
      this.nameEmail = nameEmail;
      this.pwd = pwd;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Tabbles_decl.bg() is awaited before CreateUserAsync is built and run, so all database work
      // follows it.
      FSharpAsync<Unit> computation = Tabbles_decl.bg();
      FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CreateUserAsync(lUid, wndLog, nameEmail, pwd);
      return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindUnitSequenceAsync(computation, binder));
    }
  }

  [Serializable]
  internal sealed partial class ShowSqlErrorAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
      /// <summary>
      /// Window and SqlException given to the constructor, kept for this object's Invoke.
      /// </summary>
      public wndLogin wndLog;
      public System.Data.SqlClient.SqlException e;
      [DebuggerNonUserCode]
    internal ShowSqlErrorAsync(wndLogin wndLog, System.Data.SqlClient.SqlException e) : base()
    {
      this.wndLog = wndLog;
      this.e = e;
    }
  }
}
