/*
 * Builds the login window's local-data and error paths as F# async function objects. Each step
 * class holds the window or values it needs. Its Invoke either does its side effect and returns a
 * finished async, or links a first async to a next step through a bind wrapper given to
 * AsyncPrimitives.MakeAsync. AsyncPrimitives.Bind runs a computation to completion and hands its
 * result to the binder, so a step's side effects run only after the async before it has finished.
 * One chain awaits Tabbles_decl.bg and then creates the local data folder; others log or show an
 * error and then set the login window's IsEnabled to true, and TryWithErrorLogging sends any
 * exception to ShowLoginErrorAsync2.
 */
using Db;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml.Schema;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib;
using TaggerLibCSharp;
using Microsoft.FSharp.Control;

public static partial class mainSplit2
{
    /// <summary>
    /// Activation body that puts two unit asyncs in sequence: Bind runs computation and then calls
    /// binder with its unit result, and the async that binder returns finishes the activation; if
    /// computation throws, binder is never called and the exception goes to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitBind : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        /// <summary>
        /// Marked as non-user code, so a Just My Code debugger steps over this constructor.
        /// </summary>
        [DebuggerNonUserCode]
        internal AsyncUnitBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Binder placed after a login attempt; the three possible shapes of its input, None, Some None
    /// and Some (Some ex), all lead to the same empty result.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncContinuation : FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyAsyncContinuation() { }

        /// <summary>
        /// The parameter is never read; DefaultAsyncBuilder.Zero gives an async that completes at
        /// once with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<FSharpOption<Exception>> _arg16)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The class holds no state, so this single instance is shared by every chain that uses it.
        /// </summary>
        internal static readonly EmptyAsyncContinuation Instance = new EmptyAsyncContinuation();
    }

    /// <summary>
    /// Same sequencing as AsyncUnitBind, except that the first computation yields a nested option
    /// of exception, which Bind passes unchanged to binder while the activation itself still ends
    /// with unit.
    /// </summary>
    [Serializable]
    internal sealed class AsyncResultBind : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncResultBind(FSharpAsync<FSharpOption<FSharpOption<Exception>>> computation, FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, FSharpOption<FSharpOption<Exception>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that, when invoked, starts a login attempt labelled with the local instance name and
    /// completes only after that attempt's async has finished.
    /// </summary>
    [Serializable]
    internal sealed class LogLocalDbInstanceInfo : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal LogLocalDbInstanceInfo(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // TryLoginAsync yields an option of an option of an exception; the continuation ignores it, so
            // a failure reported here neither stops nor changes the rest of the sequence.
            FSharpAsync<FSharpOption<FSharpOption<Exception>>> a = TryLoginAsync(wndLog, "info " + dNomeIstanzaLocalDb);
            FSharpFunc<FSharpOption<FSharpOption<Exception>>, FSharpAsync<Unit>> b = EmptyAsyncContinuation.Instance;
            // MakeAsync only wraps the activation; the bind runs when the returned async is
            // started, not here.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new AsyncResultBind(a, b));
        }
    }

    /// <summary>
    /// Activation that succeeds at once; F# represents the unit value as null, which is why Success
    /// receives null.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncSuccess : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncSuccess() { }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Stateless, so one shared instance serves every caller.
        /// </summary>
        internal static readonly UnitAsyncSuccess ReturnUnitFunc = new UnitAsyncSuccess();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async built from UnitAsyncSuccess, which
    /// completes immediately without doing any work.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitAsync2() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg18)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(UnitAsyncSuccess.ReturnUnitFunc);
        }

        internal static readonly CompletedUnitAsync2 Instance = new CompletedUnitAsync2();
    }

    /// <summary>
    /// Unit-to-unit bind that behaves exactly like AsyncUnitBind; each chain has its own wrapper
    /// type, so a change to one wrapper leaves the other chains as they are.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindSecondStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindSecondStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Handler for the try-with in TryWithErrorLogging; it always returns Some, so every exception
    /// is treated as handled and the sequence continues with ShowLoginErrorAsync2's async instead of failing.
    /// </summary>
    [Serializable]
    internal sealed class TryWithLoggingHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Window handed to ShowLoginErrorAsync2 together with the caught exception.
        /// </summary>
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal TryWithLoggingHandler(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Returning None here would let the exception propagate to the caller; Some means the
            // error is consumed after ShowLoginErrorAsync2 runs.
            return FSharpOption<FSharpAsync<Unit>>.Some(ShowLoginErrorAsync2(wndLog, x));
        }
    }

    /// <summary>
    /// Activation that runs computation under TryWith; if computation succeeds, the handler is
    /// never called and the unit result passes straight through to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class TryWithErrorLogging : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        public TaggerLibCSharp.wndLogin wndLog;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithErrorLogging(TaggerLibCSharp.wndLogin wndLog, FSharpAsync<Unit> computation)
        {
            this.wndLog = wndLog;
            this.computation = computation;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            // A new handler capturing wndLog is built on each invocation; an exception raised
            // inside the async that ShowLoginErrorAsync2 returns is not caught again by this
            // handler and reaches ctxt.
            return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Unit>(ctxt, computation, new TryWithLoggingHandler(wndLog));
        }
    }

    /// <summary>
    /// Binder that creates the folder named by Misc.gFolderContainingMdfTabblesLocal when it is
    /// invoked, which under Bind is only after the async before it has completed.
    /// </summary>
    [Serializable]
    internal sealed class CreateLocalDataFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CreateLocalDataFolder() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg20)
        {
            // CreateDirectory also creates any missing parent folders and does not fail when the
            // folder already exists, so a repeated run goes through; an invalid path or denied
            // access throws here, inside Invoke, and fails the enclosing async.
            DirectoryInfo a = System.IO.Directory.CreateDirectory(Misc.gFolderContainingMdfTabblesLocal);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        internal static readonly CreateLocalDataFolder CreateFolderInstance = new CreateLocalDataFolder();
    }

    [Serializable]
    internal sealed class BindAfterFolderCreate : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterFolderCreate(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that first awaits the async from Tabbles_decl.bg() and only then runs
    /// CreateLocalDataFolder, so the folder is created on whatever thread that async finishes on.
    /// </summary>
    [Serializable]
    internal sealed class PrepareLocalDataFolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal PrepareLocalDataFolder() { }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The call to bg happens as soon as this Invoke runs; only the folder creation waits
            // for its async.
            FSharpAsync<Unit> a = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> b = CreateLocalDataFolder.CreateFolderInstance;
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindAfterFolderCreate(a, b));
        }

        /// <summary>
        /// Stateless, so one shared instance serves every chain.
        /// </summary>
        internal static readonly PrepareLocalDataFolder PrepareFolderInstance = new PrepareLocalDataFolder();
    }

    /// <summary>
    /// Activation that reports success at once with the unit value, represented as null.
    /// </summary>
    [Serializable]
    internal sealed class SuccessfulUnitResult : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessfulUnitResult() { }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessfulUnitResult SuccessUnitFunc = new SuccessfulUnitResult();
    }

    /// <summary>
    /// Ignores its unit input and returns an async that succeeds at once; it does no retry or other
    /// work.
    /// </summary>
    [Serializable]
    internal sealed class RetryStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal RetryStep() { }

        public override FSharpAsync<Unit> Invoke(Unit _arg24)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(SuccessfulUnitResult.SuccessUnitFunc);
        }

        internal static readonly RetryStep Instance = new RetryStep();
    }

    /// <summary>
    /// Unit-to-unit bind; its binder runs only if computation completes without an exception.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterFolderPrepare : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterFolderPrepare(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Step that sets the login window's IsEnabled to true; WPF requires this property to be set on
    /// the window's own thread, so the async bound before it must finish on that thread.
    /// </summary>
    [Serializable]
    internal sealed class EnableLoginWindow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal EnableLoginWindow(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg26)
        {
            wndLog.IsEnabled = true;
            // Returns a finished async, so the chain ends right after the window is enabled.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class BindEnableLoginWindow : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindEnableLoginWindow(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Error path for incompatible installed software: it calls Misc0 synchronously with the
    /// window, then awaits logLocal writing a fixed error text, and only after that sets IsEnabled
    /// to true.
    /// </summary>
    [Serializable]
    internal sealed class AwaitDispatchStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal AwaitDispatchStep(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg25)
        {
            // Runs as soon as Invoke is called, before the log async below has even been created.
            Misc0.showMelraria(wndLog);
            // logLocal receives the window as well as the text; IsEnabled is not set back to true
            // until this async completes, because EnableLoginWindow is its binder.
            FSharpAsync<Unit> a = mainSplit2.logLocal("Error: you need to uninstall Melraria products which are incompatible with Tabbles Local. See our blog post for more informations and instructions. ", wndLog);
            FSharpFunc<Unit, FSharpAsync<Unit>> b = new EnableLoginWindow(wndLog);
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new BindEnableLoginWindow(a, b));
        }
    }

    /// <summary>
    /// Unit-to-unit bind that links the logging async to EnableLoginWindow; if logging throws, the
    /// window is not set back to enabled.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterConflictError : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterConflictError(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Shows an error box naming the user that was not found, then sets the login window's
    /// IsEnabled to true; both happen inside Invoke, before the returned empty async is even
    /// started.
    /// </summary>
    [Serializable]
    internal sealed class ShowUserNotFoundError : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TaggerLibCSharp.wndLogin wndLog;
        /// <summary>
        /// Name or email put into the message in place of the {N} placeholder.
        /// </summary>
        public string nameEmail;

        [DebuggerNonUserCode]
        internal ShowUserNotFoundError(TaggerLibCSharp.wndLogin wndLog, string nameEmail)
        {
            this.wndLog = wndLog;
            this.nameEmail = nameEmail;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg27)
        {
            // Every {N} in the template returned by Tabbles_decl.sd is replaced by nameEmail; for
            // example, a template "User {N} not found" with nameEmail "ann" gives "User ann not
            // found", while a null nameEmail deletes the placeholder.
            MessageBoxResult a = TaggerLibCSharp.MessageBox.Show(Tabbles_decl.sd(Resource1.tabblesUserNotFound3).Replace("{N}", nameEmail), Tabbles_decl.sd(Resource1.error), (Window)null, System.Windows.MessageBoxButton.OK, false);
            // Set only after Show returns.
            wndLog.IsEnabled = true;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Unit-to-unit bind whose binder runs only after its computation completes without an
    /// exception.
    /// </summary>
    [Serializable]
    internal sealed class BindAfterUserNotFound : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterUserNotFound(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt)
        {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CloseWindowStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured when the step is constructed, so each login window needs its own
        /// CloseWindowStep instead of a shared instance.
        /// </summary>
        public TaggerLibCSharp.wndLogin wndLog;

        [DebuggerNonUserCode]
        internal CloseWindowStep(TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }
    }
}
