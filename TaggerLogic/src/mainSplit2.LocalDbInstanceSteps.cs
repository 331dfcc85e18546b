/*
 * Drives part of the local database instance setup as a chain of F# async steps, each one a
 * function object that runs one action and hands its captured state to the next step. Starting
 * from LogDbCreatedStep, the flow logs progress to the login window and sends a stop command for
 * the instance. It inspects the stop result, then either sends a create command or logs the error
 * and hands the login window to a re-enable step. The window, the command runner, the name/email,
 * the password and the shared lUid reference are passed unchanged from step to step. The remaining
 * classes are small bind adapters, completed-unit continuations and a one-shot error message box.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
    internal sealed partial class CreateInstanceStep<b> : FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> where b : Exception
    {
        /// <summary>
        /// Captures the same five values as the earlier steps so it can start the create command on
        /// success or report failures to the same login window.
        /// </summary>
        public CreateInstanceStep(TaggerLibCSharp.wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
        {
            this.wndLog = wndLog;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        /// <summary>
        /// Receives the stop command's result, which has three shapes: None on success, Some(None)
        /// when the command reported a non-zero exit code, and Some(Some ex) when it raised an
        /// exception.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<b>> err)
        {
            // F# represents None as null, so a non-null err means the stop command failed in some
            // way.
            if (err != null)
            {
                FSharpOption<FSharpOption<b>> stopResult = err;
                // An inner None is also null, so a null inner value marks the non-zero exit code
                // case rather than an exception.
                bool exitCodeError = stopResult.Value == null;
                if (!exitCodeError)
                {
                    // The inner option is known to be Some at this point, so reading Value yields
                    // the exception of type b.
                    b value = stopResult.Value.Value;
                    // Logs the exception's text, then runs EnableLoginWindowAfterRetry once the
                    // log has completed.
                    FSharpAsync<Unit> x = mainSplit2.logLocal("error stop instance: " + Tabbles_decl.stringOfException(value), this.wndLog);
                    FSharpFunc<Unit, FSharpAsync<Unit>> f = new mainSplit2.EnableLoginWindowAfterRetry(this.wndLog);
                    return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindSecondStep(x, f));
                }
                // The exit code case uses its own log text and continuation,
                // EnableLoginWindowAfterZero, so the two failure kinds can be told apart in the
                // log.
                FSharpAsync<Unit> x2 = mainSplit2.logLocal("error stop: exit code non zero", this.wndLog);
                FSharpFunc<Unit, FSharpAsync<Unit>> f2 = new mainSplit2.EnableLoginWindowAfterZero(this.wndLog);
                return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindRecovery(x2, f2));
            }
            // The stop succeeded, so the instance is created under the same name with the "-s"
            // switch appended to the command.
            FSharpAsync<FSharpOption<FSharpOption<b>>> computation = this.doCommand.Invoke("create " + mainSplit2.dNomeIstanzaLocalDb + " -s");
            // CreateUserErrorHandler receives the create result in the same three-shape option,
            // together with the credentials and lUid needed for the next stage.
            FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder = new mainSplit2.CreateUserErrorHandler<b>(this.wndLog, this.nameEmail, this.pwd, this.lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.AsyncBindCreateUserError<b>(computation, binder));
        }
    }

    /// <summary>
    /// Async bind that runs a command computation and passes its nested-option result to the
    /// binder; StopInstanceStep uses it to connect the stop command to CreateInstanceStep.
    /// </summary>
    [Serializable]
    internal sealed class BindCommandResult<b> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> where b : Exception
    {
        public BindCommandResult(FSharpAsync<FSharpOption<FSharpOption<b>>> computation, FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts the computation in the caller's async context and continues with the
            // binder, so cancellation and exceptions flow through the same activation.
            return AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<b>>>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpOption<b>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Step that sends the stop command for the named local instance and passes its result to
    /// CreateInstanceStep.
    /// </summary>
    [Serializable]
    internal sealed class StopInstanceStep<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
    {
        public StopInstanceStep(TaggerLibCSharp.wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
        {
            this.wndLog = wndLog;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg17)
        {
            // The command string is the word "stop" followed by the instance name held in
            // dNomeIstanzaLocalDb, separated by one space.
            FSharpAsync<FSharpOption<FSharpOption<b>>> computation = this.doCommand.Invoke("stop " + mainSplit2.dNomeIstanzaLocalDb);
            // Forwards every captured value, because CreateInstanceStep needs all of them to
            // continue or to report failure.
            FSharpFunc<FSharpOption<FSharpOption<b>>, FSharpAsync<Unit>> binder = new mainSplit2.CreateInstanceStep<b>(this.wndLog, this.doCommand, this.nameEmail, this.pwd, this.lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.BindCommandResult<b>(computation, binder));
        }

        /// <summary>
        /// Login window that receives log messages and is re-enabled by the failure branches
        /// further down the chain.
        /// </summary>
        public TaggerLibCSharp.wndLogin wndLog;

        /// <summary>
        /// Runs one instance command and returns None on success, Some(None) on a non-zero exit
        /// code, or Some(Some ex) on an exception.
        /// </summary>
        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;

        public string nameEmail;

        public string pwd;

        /// <summary>
        /// Shared mutable reference to a login result; this chain only passes it along without
        /// reading or writing it.
        /// </summary>
        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    }

    /// <summary>
    /// Unit-to-unit bind that runs the "Stopping" log before StopInstanceStep.
    /// </summary>
    [Serializable]
    internal sealed class LogStoppingBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public LogStoppingBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Logs that the instance is being stopped, then continues with StopInstanceStep.
    /// </summary>
    [Serializable]
    internal sealed class StopInstanceLogStep<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
    {
        public StopInstanceLogStep(TaggerLibCSharp.wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
        {
            this.wndLog = wndLog;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg16)
        {
            // logLocal returns an async, so nothing is written until the bound computation is
            // started.
            FSharpAsync<Unit> computation = mainSplit2.logLocal("Stopping the instance...", this.wndLog);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2.StopInstanceStep<b>(this.wndLog, this.doCommand, this.nameEmail, this.pwd, this.lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.LogStoppingBind(computation, binder));
        }

        public TaggerLibCSharp.wndLogin wndLog;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;

        public string nameEmail;

        public string pwd;

        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    }

    /// <summary>
    /// Unit-to-unit bind that runs the database-created log before StopInstanceLogStep.
    /// </summary>
    [Serializable]
    internal sealed class LogDbCreatedBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public LogDbCreatedBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Entry step of this chain: it logs that the database exists and starts the stop-then-create
    /// sequence.
    /// </summary>
    [Serializable]
    internal sealed class LogDbCreatedStep<b> : FSharpFunc<Unit, FSharpAsync<Unit>> where b : Exception
    {
        public LogDbCreatedStep(TaggerLibCSharp.wndLogin wndLog, FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand, string nameEmail, string pwd, FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid)
        {
            this.wndLog = wndLog;
            this.doCommand = doCommand;
            this.nameEmail = nameEmail;
            this.pwd = pwd;
            this.lUid = lUid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg15)
        {
            // Only the log message mentions the superuser; this step itself runs no command and
            // only logs.
            FSharpAsync<Unit> computation = mainSplit2.logLocal("database created. Creating superuser with name \"sytador4\", password \"sytador4\"... ", this.wndLog);
            // Creating the next step here does not run it; it runs only after the log computation
            // completes.
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new mainSplit2.StopInstanceLogStep<b>(this.wndLog, this.doCommand, this.nameEmail, this.pwd, this.lUid);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit2.LogDbCreatedBind(computation, binder));
        }

        public TaggerLibCSharp.wndLogin wndLog;

        public FSharpFunc<string, FSharpAsync<FSharpOption<FSharpOption<b>>>> doCommand;

        public string nameEmail;

        public string pwd;

        public FSharpRef<FSharpOption<dbFunctionsWithTransactions.showWndLoginResult>> lUid;
    }

    /// <summary>
    /// Generic unit-to-unit bind; it behaves the same as the other Bind adapters here and differs
    /// only in which steps it connects.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public BindUnitStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Async body that finishes at once with unit, with no side effects.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit has no instances at runtime, so null is passed as the success value.
            return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Stateless, so a single shared instance is reused instead of allocating a new one per
        /// call.
        /// </summary>
        internal static readonly mainSplit2.CompletedUnitFunc Instance = new mainSplit2.CompletedUnitFunc();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async that completes immediately,
    /// used to end a chain.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit _arg32)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.CompletedUnitFunc.Instance);
        }

        internal static readonly mainSplit2.CompletedUnitStep Instance = new mainSplit2.CompletedUnitStep();
    }

    /// <summary>
    /// Another unit-to-unit bind with the same behaviour as BindUnitStep2.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStepAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public BindUnitStepAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Continuation that tells the user the instance could not be stopped because the database
    /// existed without its mdf file.
    /// </summary>
    [Serializable]
    internal sealed class ShowMdfMissingMessage : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit _arg33)
        {
            // Shows the message synchronously on the calling thread; the returned button choice is
            // not used.
            MessageBoxResult messageBoxResult = TaggerLibCSharp.MessageBox.Show("The database was present but the mdf was not. Failed stopping the instance. Please contact us at bugs@helpdesk.example.", Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), null, MessageBoxButton.OK, false);
            // Returns an empty async so the surrounding chain can continue after the user has
            // closed the message box.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly mainSplit2.ShowMdfMissingMessage Instance = new mainSplit2.ShowMdfMissingMessage();
    }

    /// <summary>
    /// Unit-to-unit bind with the same behaviour as the other Bind adapters.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStepB : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public BindUnitStepB(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    /// <summary>
    /// Completes immediately with unit; same behaviour as CompletedUnitFunc, kept as a separate
    /// singleton.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitFuncAlt : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        internal static readonly mainSplit2.CompletedUnitFuncAlt Instance = new mainSplit2.CompletedUnitFuncAlt();
    }

    /// <summary>
    /// Ends a chain with an immediately completed async built from CompletedUnitFuncAlt.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStepAlt : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit _arg36)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit2.CompletedUnitFuncAlt.Instance);
        }

        internal static readonly mainSplit2.CompletedUnitStepAlt Instance = new mainSplit2.CompletedUnitStepAlt();
    }

    /// <summary>
    /// Unit-to-unit bind with the same behaviour as the other Bind adapters.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStepC : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public BindUnitStepC(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }

    [Serializable]
    internal sealed partial class DeleteFailedNotice : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
    }
}
