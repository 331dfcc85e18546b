/*
 * Builds the async workflow for the second database-creation step and the progress update that
 * follows it, as a chain of function objects over the F# async primitives. CreateDbPart2WithRetry
 * passes CreateDbPart2Start to retry.retryOnSqlError under the label "creating-db-part-2", then
 * binds ProgressStepAsync so the progress bar moves only after that computation ends. Inside, a
 * try/with wraps a step that awaits bg(), opens the command's connection if it is closed, and runs
 * cmd2 as a non-query. Any exception goes to FillOrCreateDbPart2ErrorAsync. The SqlCommand,
 * database name, fill-only flag and a shared createDbResult reference cell are handed down into
 * each closure in the chain.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
    /// <summary>
    /// Async body that does no work of its own and completes its continuation with the
    /// createDbResult captured at construction, so every invocation yields that same value.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultReturnOne : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultReturnOne(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same shape as CreateDbResultReturnOne: it succeeds at once with the stored createDbResult.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultReturnTwo : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultReturnTwo(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same shape as CreateDbResultReturnOne: it completes the activation with the stored value and
    /// does nothing else.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultReturnThree : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultReturnThree(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same shape as CreateDbResultReturnOne: it completes immediately with the createDbResult it
    /// was built with.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbResultReturnFour : FSharpFunc<AsyncActivation<createDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public createDbResult value;

        [DebuggerNonUserCode]
        internal CreateDbResultReturnFour(createDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<createDbResult> ctxt)
        {
            return AsyncActivation<createDbResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Runs cmd2 with ExecuteNonQuery on whatever thread the async continuation is running on, then
    /// returns an empty async. The affected-row count is not passed on, so this step always yields
    /// unit. A database error thrown here travels up to the try/with in CreateDbTryWith.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteCommandNonQuery : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public SqlCommand cmd2;

        [DebuggerNonUserCode]
        internal ExecuteCommandNonQuery(SqlCommand cmd2)
        {
            this.cmd2 = cmd2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            int timeout = cmd2.Connection.ConnectionTimeout;
            int num = cmd2.ExecuteNonQuery();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns the async it was built with. This lets an
    /// already-built computation serve as the second half of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation8 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation8(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and, when it completes, calls part2 with its unit result. An exception or
    /// cancellation in computation1 goes through ctxt, and part2 is then not called.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindPart2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal AsyncBindPart2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that prepares the connection and then executes cmd2. Open is called directly
    /// inside Invoke, before the returned async is started, so a failed Open throws from Invoke
    /// itself. ExecuteNonQuery is held back by Delay until the bind reaches it.
    /// </summary>
    [Serializable]
    internal sealed class OpenConnectionAndExecute : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public SqlCommand cmd2;

        [DebuggerNonUserCode]
        internal OpenConnectionAndExecute(SqlCommand cmd2)
        {
            this.cmd2 = cmd2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            FSharpAsync<Unit> item;
            // Only the Closed state triggers Open. Any other state, Open included, leaves the
            // connection as it is. A connection the caller already opened is therefore reused,
            // because calling Open on an open SqlConnection throws.
            if (cmd2.Connection.State == ConnectionState.Closed)
            {
                cmd2.Connection.Open();
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                item = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> item2 = item;
            // Delay makes ExecuteCommandNonQuery.Invoke run only when this computation starts,
            // which is after the empty first step of the bind.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExecuteCommandNonQuery(cmd2));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ReturnComputation8(computation);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindPart2(item2, binder));
        }
    }

    /// <summary>
    /// Runs computation (the bg() async) and then binder (OpenConnectionAndExecute). The connection
    /// work therefore starts only after bg() has completed.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindBinder(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Body of the try block: it waits for bg() and only then opens the connection and executes the
    /// command.
    /// </summary>
    [Serializable]
    internal sealed class RunCreateDbPart2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public SqlCommand cmd2;

        [DebuggerNonUserCode]
        internal RunCreateDbPart2(SqlCommand cmd2)
        {
            this.cmd2 = cmd2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new OpenConnectionAndExecute(cmd2);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindBinder(computation, binder));
        }
    }

    /// <summary>
    /// Exception filter for the try/with. It returns Some for every exception, so no error leaves
    /// this layer unchanged. Instead, the async from FillOrCreateDbPart2ErrorAsync runs in its
    /// place and receives the flag, the database name, the shared result cell, the command and the
    /// caught exception.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public bool justFillDbNotCreate;

        public string dbnameChosen;

        /// <summary>
        /// Reference cell shared with every other closure built from the same call, so a value
        /// written through it by any holder is seen by all of them.
        /// </summary>
        public FSharpRef<createDbResult> createDbPart2Failed;
        public SqlCommand cmd2;

        [DebuggerNonUserCode]
        internal CreateDbExceptionHandler(bool justFillDbNotCreate, string dbnameChosen, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2)
        {
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.dbnameChosen = dbnameChosen;
            this.createDbPart2Failed = createDbPart2Failed;
            this.cmd2 = cmd2;
        }
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(FillOrCreateDbPart2ErrorAsync(justFillDbNotCreate, dbnameChosen, createDbPart2Failed, cmd2, x));
        }
    }
    /// <summary>
    /// Runs computation under AsyncPrimitives.TryWith. Each invocation builds a new
    /// CreateDbExceptionHandler from the same four captured values.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public bool justFillDbNotCreate;

        public string dbnameChosen;

        public FSharpRef<createDbResult> createDbPart2Failed;

        public SqlCommand cmd2;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerNonUserCode]
        internal CreateDbTryWith(bool justFillDbNotCreate, string dbnameChosen, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2, FSharpAsync<Unit> computation)
        {
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.dbnameChosen = dbnameChosen;
            this.createDbPart2Failed = createDbPart2Failed;
            this.cmd2 = cmd2;
            this.computation = computation;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new CreateDbExceptionHandler(justFillDbNotCreate, dbnameChosen, createDbPart2Failed, cmd2));
        }
    }

    /// <summary>
    /// Builds the try/with when the workflow starts. The try body is a delayed RunCreateDbPart2, so
    /// nothing touches the database until the try block runs, and every error it raises reaches the
    /// handler.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbPart2Delayed : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool justFillDbNotCreate;

        public string dbnameChosen;

        public FSharpRef<createDbResult> createDbPart2Failed;

        public SqlCommand cmd2;
        [DebuggerNonUserCode]
        internal CreateDbPart2Delayed(bool justFillDbNotCreate, string dbnameChosen, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2)
        {
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.dbnameChosen = dbnameChosen;
            this.createDbPart2Failed = createDbPart2Failed;
            this.cmd2 = cmd2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RunCreateDbPart2(cmd2));
            return AsyncPrimitives.MakeAsync<Unit>(new CreateDbTryWith(justFillDbNotCreate, dbnameChosen, createDbPart2Failed, cmd2, computation));
        }
    }

    /// <summary>
    /// Entry closure passed to retry.retryOnSqlError. Because it is wrapped in Delay, each start of
    /// the returned async builds a new CreateDbPart2Delayed chain. Separate starts share only the
    /// captured fields, including the reference cell and the same SqlCommand.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbPart2Start : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool justFillDbNotCreate;

        public string dbnameChosen;

        public FSharpRef<createDbResult> createDbPart2Failed;

        public SqlCommand cmd2;
        [DebuggerNonUserCode]
        internal CreateDbPart2Start(bool justFillDbNotCreate, string dbnameChosen, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2)
        {
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.dbnameChosen = dbnameChosen;
            this.createDbPart2Failed = createDbPart2Failed;
            this.cmd2 = cmd2;
        }
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CreateDbPart2Delayed(justFillDbNotCreate, dbnameChosen, createDbPart2Failed, cmd2));
        }
    }

    /// <summary>
    /// Final progress step: it adds one to the bar's value and completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class IncrementProgressStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar pb;

        [DebuggerNonUserCode]
        internal IncrementProgressStep(ProgressBar pb)
        {
            this.pb = pb;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg14)
        {
            // WPF coerces Value into the range from Minimum to Maximum. With Maximum 10, a value
            // of 9.0 becomes 10.0, and one more step leaves it at 10.0. The setter must run on the
            // thread that owns the control, and this code does no thread check of its own.
            pb.Value = pb.Value + 1.0;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Bind used by ProgressStepAsync: disp() runs first, then IncrementProgressStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindDisplayAndProgress : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindDisplayAndProgress(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Binder that runs after the database step. It awaits disp() before touching pb, so the write
    /// to the bar always follows that computation.
    /// </summary>
    [Serializable]
    internal sealed class ProgressStepAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ProgressBar pb;

        [DebuggerNonUserCode]
        internal ProgressStepAsync(ProgressBar pb)
        {
            this.pb = pb;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new IncrementProgressStep(pb);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindDisplayAndProgress(computation, binder));
        }
    }

    /// <summary>
    /// Bind used by CreateDbPart2WithRetry: the async returned by retryOnSqlError runs first, then
    /// the progress step. If the first computation ends in an exception or cancellation, the binder
    /// is not called and the bar does not move.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindRetryAndProgress : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindRetryAndProgress(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Top of the chain: it combines the database step and the progress increment into one async.
    /// Only the progress part uses pb; the database part uses the other four fields.
    /// </summary>
    [Serializable]
    internal sealed class CreateDbPart2WithRetry : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public bool justFillDbNotCreate;
        public string dbnameChosen;
        public ProgressBar pb;
        public FSharpRef<createDbResult> createDbPart2Failed;
        public SqlCommand cmd2;
        [DebuggerNonUserCode]
        internal CreateDbPart2WithRetry(bool justFillDbNotCreate, string dbnameChosen, ProgressBar pb, FSharpRef<createDbResult> createDbPart2Failed, SqlCommand cmd2)
        {
            this.justFillDbNotCreate = justFillDbNotCreate;
            this.dbnameChosen = dbnameChosen;
            this.pb = pb;
            this.createDbPart2Failed = createDbPart2Failed;
            this.cmd2 = cmd2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            // The first argument to retryOnSqlError is null and the string labels this operation.
            // The computation it returns becomes the first half of the bind, and the progress step
            // is the second half.
            FSharpAsync<Unit> computation = retry.retryOnSqlError<Unit>(null, "creating-db-part-2", new CreateDbPart2Start(justFillDbNotCreate, dbnameChosen, createDbPart2Failed, cmd2));
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ProgressStepAsync(pb);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindRetryAndProgress(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindRetryHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// First computation of a bind held by this class.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Continuation called with the unit result of the first computation.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
