/*
 * Drains queued path changes in a repeating async loop. Each pass takes, in this order, the
 * manually moved paths, the created paths, the manually deleted items and the renamed paths, then
 * the pending tag-update operations. It hands them all, with the user data, to a tag-operation
 * step. Each handler class receives one list, starts the next take, and passes everything gathered
 * so far forward through its constructor, so the lists ride along as fields until the last step
 * has all four. The Bind* classes are the glue that runs a take and feeds its result to the next
 * handler, and TryWithAsync sends any exception from the computation it wraps to
 * HandleProcessPathsException.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class MovedPathsProcessor : FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs last in each pass, once the renamed paths are taken. The moved, created and deleted
        /// lists arrive through fields that the previous handler set when it built this object.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessRenamed)
        {
            // All four lists are converted to the common Misc.ctUnknown shape so the next step can
            // treat them alike; an empty list maps to an empty list. The mapping order here
            // (created, deleted, renamed, moved) differs from the order the lists were taken, and
            // it is the order TagOperationProcessor receives them in.
            FSharpList<Misc.ctUnknown> s1 = ListModule.Map<fileInDbFormat, Misc.ctUnknown>(
                CreatedFileToUnknown.Instance, pathsToProcessCreatedByUserOrProgram);
            FSharpList<Misc.ctUnknown> s2 = ListModule.Map<ctInDbFormat, Misc.ctUnknown>(
                DeletedCtToUnknown.Instance, pathsToProcessDeletedManually);
            FSharpList<Misc.ctUnknown> s3 = ListModule.Map<Tuple<fileInDbFormat, fileInDbFormat>, Misc.ctUnknown>(
                RenamedPairToUnknown.Instance, pathsToProcessRenamed);
            FSharpList<Misc.ctUnknown> s4 = ListModule.Map<Tuple<fileInDbFormat, fileInDbFormat>, Misc.ctUnknown>(
                MovedPairToUnknown.Instance, pathsToProcessMovedManually);
            // This only builds the take of pending tag operations; nothing runs until the async
            // returned below is started and binds it.
            FSharpAsync<FSharpList<Misc.operationUpdateTagsOfCts>> s5 =
                Tabbles_decl.critSec<FSharpList<Misc.operationUpdateTagsOfCts>>(TakeTagOperations.Instance);
            // The processor captures uid and the four converted lists, so when the tag operations
            // arrive it has every input of this pass at hand.
            FSharpFunc<FSharpList<Misc.operationUpdateTagsOfCts>, FSharpAsync<Unit>> processTagOperations =
                new TagOperationProcessor(uid, s1, s2, s3, s4);
            // The result is an async that first takes the tag operations and then passes them to
            // the processor.
            return AsyncPrimitives.MakeAsync<Unit>(new TagOperationBinder(s5, processTagOperations));
        }
    }

    /// <summary>
    /// Glue step: when started, it runs the renamed-paths take and continues with the handler that
    /// receives its list, passing on the caller's async context so continuation, cancellation and
    /// errors flow through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BindRenamedPaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation;
        public FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder;

        internal BindRenamedPaths(
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation,
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Third handler: it receives the deleted items and carries forward the moved and created lists
    /// taken earlier in the same pass.
    /// </summary>
    [Serializable]
    internal sealed class DeletedPathsHandler : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessMovedManually;
        public FSharpList<fileInDbFormat> pathsToProcessCreatedByUserOrProgram;

        internal DeletedPathsHandler(
            userData uid,
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessMovedManually,
            FSharpList<fileInDbFormat> pathsToProcessCreatedByUserOrProgram)
        {
            this.uid = uid;
            this.pathsToProcessMovedManually = pathsToProcessMovedManually;
            this.pathsToProcessCreatedByUserOrProgram = pathsToProcessCreatedByUserOrProgram;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<ctInDbFormat> pathsToProcessDeletedManually)
        {
            // The renamed paths are taken in their own critSec call, separate from the critSec
            // calls that took the earlier lists.
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> renamedPaths =
                Tabbles_decl.critSec<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(TakeRenamedPaths.Instance);
            // The constructor takes uid, moved, created and deleted, in that order, which is not
            // the order of this class's fields; swapping the arguments would compile only where
            // the types match, so keep the order in view.
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> next =
                new MovedPathsProcessor(uid, pathsToProcessMovedManually, pathsToProcessCreatedByUserOrProgram, pathsToProcessDeletedManually);
            return AsyncPrimitives.MakeAsync<Unit>(new BindRenamedPaths(renamedPaths, next));
        }
    }

    /// <summary>
    /// Same glue as BindRenamedPaths, here for the take of deleted items.
    /// </summary>
    [Serializable]
    internal sealed class BindDeletedPaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<ctInDbFormat>> computation;
        public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder;

        internal BindDeletedPaths(
            FSharpAsync<FSharpList<ctInDbFormat>> computation,
            FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<ctInDbFormat>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Second handler: it receives the created paths, keeps the moved list from the first take, and
    /// starts the take of deleted items.
    /// </summary>
    [Serializable]
    internal sealed class CreatedPathsHandler : FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>>
    {
        public userData uid;
        public FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessMovedManually;

        internal CreatedPathsHandler(userData uid, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessMovedManually)
        {
            this.uid = uid;
            this.pathsToProcessMovedManually = pathsToProcessMovedManually;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<fileInDbFormat> pathsToProcessCreatedByUserOrProgram)
        {
            FSharpAsync<FSharpList<ctInDbFormat>> deletedPaths =
                Tabbles_decl.critSec<FSharpList<ctInDbFormat>>(TakeDeletedPaths.Instance);
            FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<Unit>> next =
                new DeletedPathsHandler(uid, pathsToProcessMovedManually, pathsToProcessCreatedByUserOrProgram);
            return AsyncPrimitives.MakeAsync<Unit>(new BindDeletedPaths(deletedPaths, next));
        }
    }

    /// <summary>
    /// Same glue as BindRenamedPaths, here for the take of created paths.
    /// </summary>
    [Serializable]
    internal sealed class BindCreatedPaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<fileInDbFormat>> computation;
        public FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder;

        internal BindCreatedPaths(
            FSharpAsync<FSharpList<fileInDbFormat>> computation,
            FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<fileInDbFormat>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// First handler of the chain: it receives the moved paths and starts the take of created
    /// paths.
    /// </summary>
    [Serializable]
    internal sealed class MovedPathsHandler : FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>>
    {
        public userData uid;

        internal MovedPathsHandler(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pathsToProcessMovedManually)
        {
            FSharpAsync<FSharpList<fileInDbFormat>> createdPaths =
                Tabbles_decl.critSec<FSharpList<fileInDbFormat>>(TakeCreatedPaths.Instance);
            FSharpFunc<FSharpList<fileInDbFormat>, FSharpAsync<Unit>> next =
                new CreatedPathsHandler(uid, pathsToProcessMovedManually);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCreatedPaths(createdPaths, next));
        }
    }

    /// <summary>
    /// Same glue as BindRenamedPaths, here for the take of moved paths, which opens each pass.
    /// </summary>
    [Serializable]
    internal sealed class BindMovedPaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation;
        public FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder;

        internal BindMovedPaths(
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation,
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Body of one loop pass: each time it is invoked, it builds a new chain that begins with the
    /// moved-paths take.
    /// </summary>
    [Serializable]
    internal sealed class LoadMovedPathsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        internal LoadMovedPathsStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> movedPaths =
                Tabbles_decl.critSec<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(TakeMovedPaths.Instance);
            FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> next =
                new MovedPathsHandler(uid);
            return AsyncPrimitives.MakeAsync<Unit>(new BindMovedPaths(movedPaths, next));
        }
    }

    /// <summary>
    /// Entry point of the repeating process; the only state it holds is the user data that it
    /// passes down to every step of each pass.
    /// </summary>
    [Serializable]
    internal sealed class ProcessPathsLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        internal ProcessPathsLoop(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // While checks KeepProcessingPaths before every pass and stops as soon as it yields
            // false. Delay makes LoadMovedPathsStep build its chain anew at each pass instead of
            // once, so each pass starts new takes.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.While(
                KeepProcessingPaths.Instance,
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new LoadMovedPathsStep(uid)));
        }
    }

    /// <summary>
    /// Continuation that finishes at once with unit; F# represents unit as null, hence the null
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal ReturnUnitAsync7()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitAsync7 Singleton = new ReturnUnitAsync7();
    }

    /// <summary>
    /// Produces an async that completes at once without doing any work. It holds no state, so one
    /// shared instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class MakeUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal MakeUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync7.Singleton);
        }

        internal static readonly MakeUnitAsync Singleton = new MakeUnitAsync();
    }

    [Serializable]
    internal sealed partial class DelayedAsyncBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The computation to run first, and the binder that receives its unit result and returns
        /// the async that follows it.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal DelayedAsyncBinding(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }

    /// <summary>
    /// Exception handler for TryWith. It returns Some for every exception, so no exception is
    /// passed on as it is; each failure is replaced by the async that HandleProcessPathsException
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOption3 : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal ExceptionToOption3()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleProcessPathsException(x));
        }

        internal static readonly ExceptionToOption3 Singleton = new ExceptionToOption3();
    }

    [Serializable]
    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal TryWithAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // If the computation throws, TryWith asks ExceptionToOption3 for a replacement and
            // continues with that async in the same context; otherwise the computation's result
            // passes through.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOption3.Singleton);
        }
    }

    [Serializable]
    internal sealed partial class UserDataAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The user data this step is built around, captured when the closure is created.
        /// </summary>
        public userData uid;

        internal UserDataAsyncStep(userData uid)
        {
            this.uid = uid;
        }
    }
}
