/*
 * Wires the login window's buttons to F# click handlers and builds the async workflow that runs
 * when a login is submitted. Several near-identical closure groups repeat: attach/detach
 * subscribers add or remove a RoutedEventHandler on a Button's Click event, invoker/factory pairs
 * turn a curried F# callback into a RoutedEventHandler, and small handlers close the login window.
 * LoginValidationAsync reads either the Azure or the LAN credential fields and builds a connection
 * string from them. On a validation error it shows a message, re-enables the window and stops;
 * otherwise it starts the login attempt. The attempt's result flows through BindLoginResultAsync
 * into LoginResultContinuation, which hands it with the shared lUid cell to HandleLoginResultAsync
 * and then ends with a unit async from MakeUnitAsyncFactory.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class mainSplit2
  {
    internal sealed partial class AttachClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      /// <summary>
      /// Captures the button whose Click event Invoke subscribes handlers to; every later Invoke
      /// acts on this same button.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AttachClickSubscriber(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Adds the given handler to Click and returns null, which is how F# represents unit, so the
      /// caller receives unit rather than a missing value.
      /// </summary>
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click += eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Counterpart of AttachClickSubscriber that removes a handler from the captured button's Click
    /// event; removing a delegate that was never added leaves the event unchanged, as with any .NET
    /// event.
    /// </summary>
    [System.Serializable]
    internal sealed class DetachClickSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      /// <summary>
      /// Button fixed at construction; all removals in Invoke target it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DetachClickSubscriber(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Removal matches delegates by target object and method, so the delegate passed here must be
      /// the one that was attached; a handler built from a new CallbackInvoker2 has a different
      /// target and would not be removed.
      /// </summary>
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Closure that adapts a curried F# callback, taking the sender first and then the event args,
    /// into an instance method whose signature matches RoutedEventHandler.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CallbackInvoker2
    {
      /// <summary>
      /// The curried function applied to both click arguments on each invocation.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public CallbackInvoker2(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        this.callback = callback;
      }

      /// <summary>
      /// InvokeFast applies both arguments in one call when the function supports it and otherwise
      /// applies them one at a time; the unit result is discarded.
      /// </summary>
      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Stateless converter from a curried callback to a RoutedEventHandler, used together with the
    /// attach/detach subscribers to hook an F# function onto Click.
    /// </summary>
    [System.Serializable]
    internal sealed class CallbackHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CallbackHandlerFactory() {
      }

      /// <summary>
      /// Each call wraps the callback in a fresh CallbackInvoker2, so two calls with the same
      /// callback give delegates that do not compare equal; keep the returned delegate if it must
      /// be detached later.
      /// </summary>
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        return new RoutedEventHandler(new mainSplit2.CallbackInvoker2(callback).Invoke);
      }

      /// <summary>
      /// Single shared instance; the factory holds no fields, so sharing it is enough.
      /// </summary>
      internal static readonly mainSplit2.CallbackHandlerFactory Instance = new mainSplit2.CallbackHandlerFactory();
    }

    /// <summary>
    /// Click handler closure that closes the captured login window and ignores both the sender and
    /// the event args.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseWindowHandler2
    {
      /// <summary>
      /// Login window closed when the handler runs.
      /// </summary>
      public TaggerLibCSharp.wndLogin wndLog;

      public CloseWindowHandler2(TaggerLibCSharp.wndLogin wndLog) {
        this.wndLog = wndLog;
      }

      /// <summary>
      /// Runs on the thread that raised Click, which for a WPF button is the window's own UI
      /// thread.
      /// </summary>
      internal void Invoke(object s, RoutedEventArgs ea) {
        this.wndLog.Close();
      }
    }

    /// <summary>
    /// Same subscription logic as AttachClickSubscriber, kept as a separate closure for another
    /// button.
    /// </summary>
    [System.Serializable]
    internal sealed class AttachClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AttachClickHandler(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Adds the handler and returns null as the unit value.
      /// </summary>
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click += eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Counterpart of AttachClickHandler; the same delegate instance must be passed for removal to
    /// take effect.
    /// </summary>
    [System.Serializable]
    internal sealed class DetachClickHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DetachClickHandler(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Removes the handler from the captured button's Click event.
      /// </summary>
      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        eventTarget.Click -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Same sender-then-args adapter as CallbackInvoker2, created by CallbackHandlerFactoryB.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CallbackInvokerB
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public CallbackInvokerB(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        this.callback = callback;
      }

      /// <summary>
      /// Applies the stored callback to the sender and args and discards the unit result.
      /// </summary>
      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Stateless singleton that turns a curried callback into a RoutedEventHandler through
    /// CallbackInvokerB.
    /// </summary>
    [System.Serializable]
    internal sealed class CallbackHandlerFactoryB : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CallbackHandlerFactoryB() {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        // A new invoker per call, so every returned delegate is distinct even for the same
        // callback.
        return new RoutedEventHandler(new mainSplit2.CallbackInvokerB(callback).Invoke);
      }

      internal static readonly mainSplit2.CallbackHandlerFactoryB Instance = new mainSplit2.CallbackHandlerFactoryB();
    }

    /// <summary>
    /// Closes the captured login window on click, ignoring sender and args.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CloseWindowHandlerB
    {
      public TaggerLibCSharp.wndLogin wndLog;

      public CloseWindowHandlerB(TaggerLibCSharp.wndLogin wndLog) {
        this.wndLog = wndLog;
      }

      internal void Invoke(object s, RoutedEventArgs ea) {
        this.wndLog.Close();
      }
    }

    /// <summary>
    /// Async body that finishes immediately by signalling success on the given activation context,
    /// with null standing for the unit result.
    /// </summary>
    [System.Serializable]
    internal sealed class ReturnSuccessAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnSuccessAsyncStep() {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      /// <summary>
      /// Shared instance; the step captures nothing.
      /// </summary>
      internal static readonly mainSplit2.ReturnSuccessAsyncStep Instance = new mainSplit2.ReturnSuccessAsyncStep();
    }

    /// <summary>
    /// Binder used after HandleLoginResultAsync's async: it ignores its unit argument and returns
    /// an async that completes at once through ReturnSuccessAsyncStep.
    /// </summary>
    [System.Serializable]
    internal sealed class MakeUnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal MakeUnitAsyncFactory() {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg30) {
        // Wraps the immediate-success step as an FSharpAsync.
        return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.ReturnSuccessAsyncStep.Instance);
      }

      internal static readonly mainSplit2.MakeUnitAsyncFactory Instance = new mainSplit2.MakeUnitAsyncFactory();
    }

    /// <summary>
    /// Async body that runs computation and, when it completes, passes its unit result to binder
    /// and continues with the async binder returns, all under the same activation context.
    /// </summary>
    [System.Serializable]
    internal sealed class BindAsyncStep4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      /// <summary>
      /// First async to run.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      /// <summary>
      /// Produces the async that runs after computation succeeds.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BindAsyncStep4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        // Sequencing, continuations and cancellation are all handled by AsyncPrimitives.Bind.
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Continuation bound after the login attempt: passes the result to HandleLoginResultAsync, then finishes with a
    /// unit async.
    /// </summary>
    [System.Serializable]
    internal sealed class LoginResultContinuation : FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Reference cell shared with LoginValidationAsync; writes through it by
      /// HandleLoginResultAsync are seen by anything else holding the same cell.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

      /// <summary>
      /// Login window passed on to HandleLoginResultAsync with the result.
      /// </summary>
      public TaggerLibCSharp.wndLogin wndLog;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LoginResultContinuation(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog) {
        this.lUid = lUid;
        this.wndLog = wndLog;
      }

      public override FSharpAsync<Unit> Invoke(mainSplit2.resultTryLoginCommon res) {
        // The same lUid reference is forwarded rather than its current value, so updates made in
        // HandleLoginResultAsync land in the shared cell.
        FSharpAsync<Unit> c1 = mainSplit2.HandleLoginResultAsync(this.lUid, this.wndLog, res);
        FSharpFunc<Unit, FSharpAsync<Unit>> c2 = mainSplit2.MakeUnitAsyncFactory.Instance;
        // HandleLoginResultAsync runs first and the unit factory after it, so the whole chain completes with unit
        // only once HandleLoginResultAsync's async has finished.
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindAsyncStep4(c1, c2));
      }
    }

    /// <summary>
    /// Async body that awaits the login attempt and feeds its resultTryLoginCommon to binder, here
    /// a LoginResultContinuation.
    /// </summary>
    [System.Serializable]
    internal sealed class BindLoginResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      /// <summary>
      /// The login attempt built in LoginValidationAsync.Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<mainSplit2.resultTryLoginCommon> computation;

      /// <summary>
      /// Continuation that receives the login result.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BindLoginResultAsync(FSharpAsync<mainSplit2.resultTryLoginCommon> computation, FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, mainSplit2.resultTryLoginCommon>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Closure run on login: builds the connection string from the window's fields and either ends
    /// early after showing an error or returns an async that performs the login attempt and then
    /// handles its result.
    /// </summary>
    [System.Serializable]
    internal sealed class LoginValidationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Shared result cell, forwarded unchanged to LoginResultContinuation.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;

      public TaggerLibCSharp.wndLogin wndLog;

      /// <summary>
      /// Chooses which group of controls is read: the Azure fields when true, the LAN fields
      /// otherwise.
      /// </summary>
      public bool isAzure;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LoginValidationAsync(FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid, TaggerLibCSharp.wndLogin wndLog, bool isAzure) {
        this.lUid = lUid;
        this.wndLog = wndLog;
        this.isAzure = isAzure;
      }

      /// <summary>
      /// Reads all field values on entry, before any async work starts, so later edits to the
      /// controls do not affect this attempt.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // Username and password are trimmed of surrounding whitespace; the database name and
        // server address below are used exactly as typed.
        string exsistingUsername = ((this.isAzure) ? (this.wndLog.txtLoginUserEmailAzure.Text.Trim()) : (this.wndLog.txtLoginUserEmailLan.Text.Trim()));
        string password = ((this.isAzure) ? (this.wndLog.txtLoginPasswordAzure.Password.Trim()) : (this.wndLog.txtLoginPasswordLan.Password.Trim()));
        string dbName = ((this.isAzure) ? (this.wndLog.txtLoginDatabaseNameAzure.Text) : (this.wndLog.txtLoginDatabaseName.Text));
        // A blank or whitespace-only database login name falls back to dbName; for example,
        // database "tags" with an empty login name gives dbUser "tags".
        string dbUser = ((this.isAzure) ? ((string.IsNullOrWhiteSpace(this.wndLog.txtLoginDatabaseLoginNameAzure.Text) ? dbName : this.wndLog.txtLoginDatabaseLoginNameAzure.Text)) : ((string.IsNullOrWhiteSpace(this.wndLog.txtLoginDatabaseLoginName.Text) ? dbName : this.wndLog.txtLoginDatabaseLoginName.Text)));
        // When the password box is blank, the LAN branch falls back to dbName and the Azure branch
        // to a fixed string literal.
        string dbPwd = ((this.isAzure) ? ((string.IsNullOrWhiteSpace(this.wndLog.txtLoginDatabaseLoginPwdAzure.Password) ? "<default-db-login-password>" : this.wndLog.txtLoginDatabaseLoginPwdAzure.Password)) : ((string.IsNullOrWhiteSpace(this.wndLog.txtLoginDatabaseLoginPwd.Password) ? dbName : this.wndLog.txtLoginDatabaseLoginPwd.Password)));
        string dbServer = ((this.isAzure) ? (this.wndLog.txtLoginDbServerAddressAzure.Text) : (this.wndLog.txtLoginDbServerAddress.Text));
        // The result is a tagged union; only tag 0, the Ok case, continues to the login attempt.
        mainSplit2.createConnectionStringResult matchValue = mainSplit2.createConnectionString(false, dbName, true, mainSplit2.setTabblesAsDefaultDatabase.SetTabblesAsDefaultDatabase, dbServer, dbUser, dbPwd);
        switch (matchValue.Tag) {
          // Tag 0 leaves the switch so the Ok payload can be read after it.
          case 0:
          break;

          // Each error case shows a localized message owned by the login window, sets IsEnabled
          // back to true and returns Zero, an async that does nothing, so no login attempt is
          // made.
          case 1:
          TaggerLibCSharp.MessageBoxUtils.showWithOwner(this.wndLog, Tabbles_decl.sd(TaggerLibCSharp.Resource1.serverNotSpecified), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
          this.wndLog.IsEnabled = true;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

          // Restricted-permissions login missing: same early exit as the other errors.
          case 2:
          TaggerLibCSharp.MessageBoxUtils.showWithOwner(this.wndLog, Tabbles_decl.sd(TaggerLibCSharp.Resource1.loginWithRestrictedPermissionsNotSpecified), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
          this.wndLog.IsEnabled = true;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

          // Invalid database name: same early exit.
          case 4:
          TaggerLibCSharp.MessageBoxUtils.showWithOwner(this.wndLog, Tabbles_decl.sd(TaggerLibCSharp.Resource1.dbNameInvalid), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
          this.wndLog.IsEnabled = true;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

          // Tag 3 and any other unlisted tag show the restricted-permissions password message.
          default:
          TaggerLibCSharp.MessageBoxUtils.showWithOwner(this.wndLog, Tabbles_decl.sd(TaggerLibCSharp.Resource1.loginWithRestrictedPermsPwdNotSpecified), Tabbles_decl.sd(TaggerLibCSharp.Resource1.error));
          this.wndLog.IsEnabled = true;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // The cast is reached only for tag 0, so the value is known to be the Ok case.
        string dbConStr = ((mainSplit2.createConnectionStringResult.Ok)matchValue).item;
        // The mode passed is TmLan whatever isAzure is; the returned async is only a description
        // and does not run until it is started.
        FSharpAsync<mainSplit2.resultTryLoginCommon> fa = mainSplit2.tryLoginCommonLanAndCloudAfterLoginBtnClicked_silent2(dbConStr, exsistingUsername, password, Tabbles_decl.tabblesMode.TmLan);
        // The continuation runs only after the login attempt completes, handing its result, the
        // shared lUid reference and the window to HandleLoginResultAsync.
        FSharpFunc<mainSplit2.resultTryLoginCommon, FSharpAsync<Unit>> a = new mainSplit2.LoginResultContinuation(this.lUid, this.wndLog);
        // Nothing executes until the returned async is started; then the login attempt completes
        // before its result reaches the continuation.
        return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindLoginResultAsync(fa, a));
      }
    }

    /// <summary>
    /// Another copy of the Click subscription closure, adding handlers to its captured button.
    /// </summary>
    [System.Serializable]
    internal sealed class AttachClickHandlerAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AttachClickHandlerAlt(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        // Returns null as unit after subscribing.
        eventTarget.Click += eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Removal counterpart of AttachClickHandlerAlt; it needs the delegate instance that was added.
    /// </summary>
    [System.Serializable]
    internal sealed class DetachClickHandlerAlt : FSharpFunc<RoutedEventHandler, Unit>
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Windows.Controls.Button eventTarget;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DetachClickHandlerAlt(System.Windows.Controls.Button eventTarget) {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate) {
        // Unsubscribes from the captured button's Click event.
        eventTarget.Click -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Third copy of the sender-then-args adapter, produced by CallbackHandlerFactoryC.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.SpecialName]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CallbackInvokerC
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public CallbackInvokerC(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        this.callback = callback;
      }

      internal void Invoke(object delegateArg0, RoutedEventArgs delegateArg1) {
        // Applies both arguments to the curried callback and discards the unit result.
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
      }
    }

    /// <summary>
    /// Stateless singleton turning a curried callback into a RoutedEventHandler via
    /// CallbackInvokerC.
    /// </summary>
    [System.Serializable]
    internal sealed class CallbackHandlerFactoryC : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CallbackHandlerFactoryC() {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) {
        // Each call builds a new invoker, so the returned delegates differ from one another.
        return new RoutedEventHandler(new mainSplit2.CallbackInvokerC(callback).Invoke);
      }

      internal static readonly mainSplit2.CallbackHandlerFactoryC Instance = new mainSplit2.CallbackHandlerFactoryC();
    }

    /// <summary>
    /// Immediate-success async body, same as ReturnSuccessAsyncStep, reporting null as the unit
    /// result.
    /// </summary>
    [System.Serializable]
    internal sealed class ReturnSuccessAsyncStepB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnSuccessAsyncStepB() {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly mainSplit2.ReturnSuccessAsyncStepB Instance = new mainSplit2.ReturnSuccessAsyncStepB();
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns an async completing at once through
    /// ReturnSuccessAsyncStepB.
    /// </summary>
    [System.Serializable]
    internal sealed class MakeUnitAsyncFactoryB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal MakeUnitAsyncFactoryB() {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg31) {
        // Wraps the immediate-success step as an FSharpAsync.
        return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.ReturnSuccessAsyncStepB.Instance);
      }

      internal static readonly mainSplit2.MakeUnitAsyncFactoryB Instance = new mainSplit2.MakeUnitAsyncFactoryB();
    }

    [System.Serializable]
    internal sealed partial class BindAsyncStep5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      /// <summary>
      /// Async to run first in this bind step.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      /// <summary>
      /// Called with the unit result of computation to produce the async that follows.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BindAsyncStep5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
    }
  }
