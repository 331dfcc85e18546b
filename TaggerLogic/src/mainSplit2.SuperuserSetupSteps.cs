/*
 * Builds F# async workflows that first run the async from Tabbles_decl.bg(), then run a guarded
 * database stage over a SQL connection, with the login window's IsEnabled flag set back to true by
 * several small continuations. The classes are small function objects. Some hold a single step: a
 * stored async, an immediately completed unit, a window re-enable or an error message. Others join
 * two steps with AsyncPrimitives.Bind, so the second starts only after the first succeeds. State
 * is shared by capture: the login window and the connection string pass from RunSuperuserSetup
 * down to CreateDatabaseWithGuard and CreateDatabaseWorkflow. The SqlConnection built inside the
 * workflow is shared by the DropLoginCommand step and the DisposeConnection function. Because the
 * database stage is wrapped in Delay, nothing touches the database until the returned async is
 * started, and each start builds a fresh connection.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Data.SqlClient;
using System.Windows;
using TaggerLibCSharp;
using static Tabbles_decl;

public static partial class mainSplit2
{
    /// <summary>
    /// Continuation that ignores its unit argument and hands back the async it was built with. This
    /// lets an already-built step sit where Bind expects a function from the previous result to the
    /// next async. CreateDatabaseWorkflow uses it to chain logDeleted after the drop stage.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ComputationProvider : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// The async returned from every Invoke. The same instance is reused rather than rebuilt,
        /// so any per-run setup has to live inside its own Delay.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

        /// <summary>
        /// Only stores the step. The step is started when the Bind that owns this continuation
        /// reaches it, not here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ComputationProvider(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            return this.computation2;
        }
    }

    /// <summary>
    /// Joins two steps. Started with an activation context, it runs computation1 and, only if that
    /// completes with unit, applies part2 to get and run the next async. An exception or
    /// cancellation in computation1 goes to the context's error or cancel path, so part2 is
    /// skipped.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindComputationWithContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// First step. For CreateDatabaseWorkflow this is the TryFinallyComputation built from the
        /// drop step and the dispose function.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

        /// <summary>
        /// Continuation applied to computation1's unit result. Its Invoke runs only after
        /// computation1 succeeds, so any side effects inside Invoke happen at that moment, not when
        /// the chain is built.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindComputationWithContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Called by the async machinery with the caller's context, which carries the success,
        /// error and cancel continuations that Bind threads through both steps.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
        }
    }

    /// <summary>
    /// Builds the database stage each time the delayed async is started. It creates a new
    /// SqlConnection, pairs the DropLoginCommand step with that connection's DisposeConnection
    /// function in TryFinallyComputation, then binds the LogLoginDeletedStep step after it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateDatabaseWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// Login window handed on to LogLoginDeletedStep. This class only passes it along.
        /// </summary>
        public global::TaggerLibCSharp.wndLogin wndLog;

        /// <summary>
        /// Connection string given to the SqlConnection constructor inside Invoke. A malformed
        /// value throws there, and because Invoke runs inside the guard's Delay, the exception
        /// reaches the TryWith handler.
        /// </summary>
        public global::System.String connStringLocalForCreateDb;

        /// <summary>
        /// Captures the window and the connection string; building this object touches neither.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CreateDatabaseWorkflow(global::TaggerLibCSharp.wndLogin wndLog, global::System.String connStringLocalForCreateDb)
        {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // The SqlConnection constructor does not open the connection. This object is shared by
            // the drop step and the dispose function below, and nothing else here refers to it.
            global::System.Data.SqlClient.SqlConnection sqlConnection = new global::System.Data.SqlClient.SqlConnection(this.connStringLocalForCreateDb);
            // Delay defers DropLoginCommand until the combined async runs, so building this chain
            // has no database effect yet.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> dropLogin = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new mainSplit2.DropLoginCommand(sqlConnection));
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> disposeConnection = new mainSplit2.DisposeConnection(sqlConnection);
            // The drop step and the dispose function are handed to TryFinallyComputation together.
            // The resulting async is the first half of the chain.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new mainSplit2.TryFinallyComputation(dropLogin, disposeConnection));
            // Also delayed, so LogLoginDeletedStep is built only once the first half has finished.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> logDeleted = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new mainSplit2.LogLoginDeletedStep(this.wndLog));
            // Bind needs a function from the previous unit result to the next async.
            // ComputationProvider adapts the already-built logDeleted to that shape.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> continuation = new mainSplit2.ComputationProvider(logDeleted);
            // Order matters here: the log step is the continuation, so it runs only after
            // computation succeeds. An exception from the drop stage skips the log step and
            // travels to the enclosing TryWith.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new mainSplit2.BindComputationWithContinuation(computation, continuation));
        }
    }

    /// <summary>
    /// Primitive step that finishes at once with unit, without awaiting anything. One shared
    /// instance is enough because it holds no state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedUnitAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        internal static readonly mainSplit2.CompletedUnitAsync Instance;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompletedUnitAsync()
        {
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            // null is the runtime value of F# unit, so this reports success with the unit result
            // straight to the context's success continuation.
            return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The static constructor fills Instance before the type is first used, so readers of
        /// Instance never see null.
        /// </summary>
        static CompletedUnitAsync()
        {
            mainSplit2.CompletedUnitAsync.Instance = new mainSplit2.CompletedUnitAsync();
        }
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async that completes immediately with
    /// unit via CompletedUnitAsync. Binding it after a step adds no further work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LogFailureHandlers : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        internal static readonly mainSplit2.LogFailureHandlers Instance;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LogFailureHandlers()
        {
        }

        /// <summary>
        /// A new FSharpAsync wrapper is made on each call, but every wrapper shares the single
        /// CompletedUnitAsync instance.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg10)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)mainSplit2.CompletedUnitAsync.Instance);
        }

        static LogFailureHandlers()
        {
            mainSplit2.LogFailureHandlers.Instance = new mainSplit2.LogFailureHandlers();
        }
    }

    /// <summary>
    /// Bind pair: it runs computation, then the async that binder returns for its unit result.
    /// Errors and cancellation from computation mean binder is never applied.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindStep2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindStep2(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Exception mapper for the guarded database stage. For any exception it returns Some of the
    /// async from LogLoginDeleteFailureAsync, which tells TryWith the exception is handled and that
    /// this async runs in its place.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SetupExceptionHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        /// <summary>
        /// Captures the window so that each caught exception is passed, together with it, to
        /// LogLoginDeleteFailureAsync.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SetupExceptionHandler(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// If this returned None, TryWith would rethrow. Since it always returns Some, an exception
        /// from the guarded stage does not pass the guard unless the replacement async itself
        /// throws.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x)
        {
            return new global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>(mainSplit2.LogLoginDeleteFailureAsync(this.wndLog, x));
        }
    }

    /// <summary>
    /// Runs computation under AsyncPrimitives.TryWith. A success passes straight through, while an
    /// exception raised while it runs goes to SetupExceptionHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TryWithSetupHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TryWithSetupHandler(global::TaggerLibCSharp.wndLogin wndLog, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.wndLog = wndLog;
            this.computation = computation;
        }

        /// <summary>
        /// A new handler is created on each run and carries wndLog, so the replacement async
        /// receives the same window as the guarded stage.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(
                ctxt,
                this.computation,
                (FSharpFunc<global::System.Exception, FSharpOption<FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)
          new SetupExceptionHandler(this.wndLog));
        }
    }

    /// <summary>
    /// Wraps CreateDatabaseWorkflow in Delay and then in TryWithSetupHandler, so the whole database
    /// stage, including connection construction, sits inside the exception guard.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CreateDatabaseWithGuard : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        public global::System.String connStringLocalForCreateDb;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CreateDatabaseWithGuard(global::TaggerLibCSharp.wndLogin wndLog, global::System.String connStringLocalForCreateDb)
        {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        /// <summary>
        /// _arg7 is the unit result of the preceding step and carries no data.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg7)
        {
            // Delay is what puts SqlConnection construction inside the guard. Without it,
            // CreateDatabaseWorkflow.Invoke would build the connection before TryWith is in place,
            // and a constructor exception would escape.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> part = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new mainSplit2.CreateDatabaseWorkflow(this.wndLog, this.connStringLocalForCreateDb));
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new mainSplit2.TryWithSetupHandler(this.wndLog, part));
        }
    }

    /// <summary>
    /// Sequencing step used by RunSuperuserSetup: it runs computation to completion, then starts
    /// the async returned by binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindSequence : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindSequence(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Top of this chain. The async from Tabbles_decl.bg() runs first, then
    /// CreateDatabaseWithGuard, which starts only if that first async completes without error.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RunSuperuserSetup : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        public global::System.String connStringLocalForCreateDb;

        /// <summary>
        /// Holds the same window and connection string that are later copied into
        /// CreateDatabaseWithGuard and CreateDatabaseWorkflow.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RunSuperuserSetup(global::TaggerLibCSharp.wndLogin wndLog, global::System.String connStringLocalForCreateDb)
        {
            this.wndLog = wndLog;
            this.connStringLocalForCreateDb = connStringLocalForCreateDb;
        }

        /// <summary>
        /// Each call gets a fresh async from bg() and builds a fresh CreateDatabaseWithGuard
        /// holding the same window and connection string.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // bg() is called here, when this function is invoked. Only the async it returns is
            // deferred until the Bind runs.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> part = global::Tabbles_decl.bg();
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> createDatabase = new mainSplit2.CreateDatabaseWithGuard(this.wndLog, this.connStringLocalForCreateDb);
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new mainSplit2.BindSequence(part, createDatabase));
        }
    }

    /// <summary>
    /// Continuation that re-enables the login window and then yields Zero, an async that completes
    /// with unit and does nothing more.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnableLoginWindowAfterZero : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnableLoginWindowAfterZero(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// The assignment happens when Invoke is called, which is when Bind hands over the previous
        /// result, not when the returned async runs. WPF requires that call on the window's owning
        /// thread; otherwise setting IsEnabled throws InvalidOperationException.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg19)
        {
            ((UIElement)this.wndLog).IsEnabled = true;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Same Bind shape again: computation first, then the async from binder. It adds nothing beyond
    /// ordering the two.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindRecovery : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindRecovery(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Same effect as EnableLoginWindowAfterZero: it turns the window back on and returns an async
    /// that does nothing. It differs only in its name and in the argument it ignores.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnableLoginWindowAfterRetry : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnableLoginWindowAfterRetry(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        /// <summary>
        /// Setting IsEnabled to true when the window is already enabled leaves it unchanged, so
        /// reaching this more than once does no harm.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg20)
        {
            ((UIElement)this.wndLog).IsEnabled = true;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind of a unit async to a unit continuation. The continuation cannot see any data from the
    /// first step, because that step's result is unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindSecondStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindSecondStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Another re-enable continuation. It sets IsEnabled inside Invoke and returns an empty async,
    /// so the thread that runs the Bind continuation is the one that touches the window.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnableLoginWindowAfterCancel : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnableLoginWindowAfterCancel(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg22)
        {
            ((UIElement)this.wndLog).IsEnabled = true;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs computation and continues with binder only on success. Cancellation of computation also
    /// stops the chain before binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindFinalStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindFinalStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Re-enables the window. It receives only unit, so it cannot inspect or report any error
    /// itself.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EnableLoginWindowAfterError : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EnableLoginWindowAfterError(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg23)
        {
            ((UIElement)this.wndLog).IsEnabled = true;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind of two unit steps. If computation fails, the failure goes to the context's exception
    /// continuation and binder is never applied.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindCleanup : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindCleanup(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
        {
            return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Shows an error message to the user and then re-enables the login window, in that order, all
    /// within Invoke. It returns an empty async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ShowSetupErrorAndEnableLogin : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
        public global::TaggerLibCSharp.wndLogin wndLog;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ShowSetupErrorAndEnableLogin(global::TaggerLibCSharp.wndLogin wndLog)
        {
            this.wndLog = wndLog;
        }

        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg25)
        {
            // The message text is fixed, and the title comes from Tabbles_decl.sd applied to the
            // error resource. With MessageBoxButton.OK as the only choice, the result carries no
            // decision.
            global::System.Windows.MessageBoxResult messageBoxResult = global::TaggerLibCSharp.MessageBox.Show("Internal error creating Sytador superuser. Please send the text in the debug window to bugs@tagger.example", global::Tabbles_decl.sd(global::TaggerLibCSharp.Resource1.error), null, MessageBoxButton.OK, false);
            ((UIElement)this.wndLog).IsEnabled = true;
            // The window is re-enabled only after Show returns.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [global::System.Serializable]
    internal sealed partial class AsyncBindLogStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
        /// <summary>
        /// First async of the pair held by this step, with the same field shape as the other Bind
        /// classes.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

        /// <summary>
        /// Continuation paired with computation. It takes unit, so it can only order the next step
        /// and receives no data from the first.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;
    }
}
