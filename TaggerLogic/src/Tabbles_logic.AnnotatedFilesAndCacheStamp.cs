/*
 * Builds, as hand-written F# async closures, the workflow that sends one overlay handler a cache
 * refresh listing annotated files. HandlerRefreshWorkflow takes a handler id, rejects an empty
 * message list, then binds an empty step to a delayed CacheRefreshWorkflow. That workflow draws a
 * random message-group id and creates one update_your_cache element. FileElementWriter then
 * appends a file element per annotated file, and only after that does CacheStampUpdate run with
 * the same element and id. GuardedCacheUpdate wraps a handler step in a try/finally that releases
 * a mutex. Each Bind step runs its first computation and then the computation returned by its
 * paired holder, which ignores the unit result.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using System.Windows.Threading;
using static MiscBeforeDb;
using Db;
using DbTags;

using static MongoDB.Driver.Builders<MongoDB.Bson.BsonDocument>;
using System.Xml.Linq;
using XName = System.Xml.Linq.XName;
using tc = canning_cs.Configuration.TaggerConfiguration;

public static partial class Tabbles_logic
{
    internal sealed partial class FileElementWriter : FSharpFunc<Misc.logicalFileWithTagInfoAllTogether, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Appends one file element to the shared update element and returns an already finished
        /// async, so the enclosing For loop moves straight on to the next file. The element is
        /// changed in place and is not returned.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Misc.logicalFileWithTagInfoAllTogether f)
        {
            var pathAttribute = new XAttribute(XName.Get("path"), f.LogicalFile.fiPath);

            object correctValue;
            // In confidential mode the value depends on which handler is addressed: ids 0 to 3
            // each read their own field. For example, idHandler 2 reads CorrectValueHandler2,
            // while idHandler 7 falls to the default and reads CorrectValue. Outside that mode
            // every handler gets CorrectValue.
            if (Tabbles_decl.gIsConfid)
            {
                switch (idHandler)
                {
                    case 0:
                        correctValue = f.CorrectValueHandler0;
                        break;
                    case 1:
                        correctValue = f.CorrectValueHandler1;
                        break;
                    case 2:
                        correctValue = f.CorrectValueHandler2;
                        break;
                    case 3:
                        correctValue = f.CorrectValueHandler3;
                        break;
                    default:
                        correctValue = f.CorrectValue;
                        break;
                }
            }
            else
            {
                correctValue = f.CorrectValue;
            }
            // The XAttribute constructor turns the boxed value into its string form and throws
            // ArgumentNullException if the chosen value is null.
            var valueAttribute = new XAttribute(XName.Get("correct_value"), correctValue);

            // The list holds path before correct_value, and the attributes appear on the element
            // in that order.
            FSharpList<XAttribute> attributes =
                FSharpList<XAttribute>.Cons(pathAttribute,
                    FSharpList<XAttribute>.Cons(valueAttribute, FSharpList<XAttribute>.Empty));
            // The cast passes the list as a single content object. XElement expands enumerable
            // content, so both attributes land on the element, giving a file element with path and
            // correct_value attributes.
            var fileElement = new XElement(XName.Get("file"), (object)attributes);
            // Every call writes into the same update_your_cache element that CacheRefreshWorkflow
            // created. After the loop that element holds one file child per annotated file, in
            // list order.
            xelMessaggioPerLOverlayHandler.Add(fileElement);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed partial class DelayedHandlerWork : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured handler id and update element, read when the delayed step is invoked.
        /// </summary>
        public int idHandler;
        public XElement xelMessaggioPerLOverlayHandler;

        internal DelayedHandlerWork(int idHandler, XElement xelMessaggioPerLOverlayHandler)
        {
            this.idHandler = idHandler;
            this.xelMessaggioPerLOverlayHandler = xelMessaggioPerLOverlayHandler;
        }
    }

    /// <summary>
    /// Finally step for GuardedCacheUpdate: it releases the captured mutex and returns unit.
    /// Mutex.ReleaseMutex throws if the current thread does not own the mutex, so the thread
    /// running this must own it.
    /// </summary>
    [Serializable]
    internal sealed class MutexReleaser : FSharpFunc<Unit, Unit>
    {
        public System.Threading.Mutex Mutex;

        internal MutexReleaser(System.Threading.Mutex mutex)
        {
            Mutex = mutex;
        }

        public override Unit Invoke(Unit unitVar)
        {
            Mutex.ReleaseMutex();
            // F# represents the unit value as null.
            return null;
        }
    }

    /// <summary>
    /// Async try/finally primitive: the compensation runs after the computation whether it
    /// completes or throws, and then the computation's own outcome continues.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, Unit> compensation;

        internal TryFinallyStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryFinally<Unit>(ctxt, computation, compensation);
        }
    }

    /// <summary>
    /// Stateless body of an empty async block. It captures nothing, so one shared Instance is
    /// reused.
    /// </summary>
    [Serializable]
    internal sealed class EmptyWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyWorkflow Instance = new EmptyWorkflow();

        internal EmptyWorkflow()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation for BindFirstStep: it discards the unit result of the first computation and
    /// hands back the stored second one.
    /// </summary>
    [Serializable]
    internal sealed class SecondPartHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal SecondPartHolder(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and then the async that part2 returns, like a do! followed by the rest of
    /// the block. If computation1 throws, part2 is never called.
    /// </summary>
    [Serializable]
    internal sealed class BindFirstStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindFirstStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Captures handler id, update element and mutex for one handler step that releases the mutex
    /// once the step finishes.
    /// </summary>
    [Serializable]
    internal sealed class GuardedCacheUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public int idHandler;
        public XElement xelMessaggioPerLOverlayHandler;
        public System.Threading.Mutex Mutex;

        internal GuardedCacheUpdate(int idHandler, XElement xelMessaggioPerLOverlayHandler, System.Threading.Mutex mutex)
        {
            this.idHandler = idHandler;
            this.xelMessaggioPerLOverlayHandler = xelMessaggioPerLOverlayHandler;
            Mutex = mutex;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay defers building the handler work until the guarded workflow actually starts.
            // Because of this, an exception raised while building it is also covered by the
            // finally step.
            FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DelayedHandlerWork(idHandler, xelMessaggioPerLOverlayHandler));
            FSharpFunc<Unit, Unit> release = new MutexReleaser(Mutex);
            // The release sits in the finally, so the mutex is freed even when the handler work
            // fails.
            FSharpAsync<Unit> guarded = AsyncPrimitives.MakeAsync<Unit>(new TryFinallyStep(work, release));

            // The trailing empty step ends the block after the guarded part; binding to it leaves
            // the unit result unchanged.
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyWorkflow.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new SecondPartHolder(rest);
            return AsyncPrimitives.MakeAsync<Unit>(new BindFirstStep(guarded, continuation));
        }
    }

    /// <summary>
    /// Same pattern as SecondPartHolder: it ignores unit and returns the stored computation.
    /// </summary>
    [Serializable]
    internal sealed class ContinuationHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ContinuationHolder(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same sequencing as BindFirstStep: computation1 runs first, then the async that part2
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class BindSecondStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class CacheStampUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// curTime and msgGroupId are fixed before any file element is written, so the stamp step
        /// sees the same values the refresh began with.
        /// </summary>
        public DateTime curTime;
        public int idHandler;
        public int msgGroupId;
        public XElement xelMessaggioPerLOverlayHandler;

        internal CacheStampUpdate(DateTime curTime, int idHandler, int msgGroupId, XElement xelMessaggioPerLOverlayHandler)
        {
            this.curTime = curTime;
            this.idHandler = idHandler;
            this.msgGroupId = msgGroupId;
            this.xelMessaggioPerLOverlayHandler = xelMessaggioPerLOverlayHandler;
        }
    }

    /// <summary>
    /// Continuation after the file loop: it returns the delayed CacheStampUpdate step.
    /// </summary>
    [Serializable]
    internal sealed class ResumeHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ResumeHolder(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the file loop to completion before the stamp step starts, so the update element is
    /// fully filled when CacheStampUpdate gets it.
    /// </summary>
    [Serializable]
    internal sealed class BindCacheStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindCacheStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Body of the per-handler refresh, built lazily through Delay. A new message-group id and a
    /// fresh element are made each time the workflow runs, not when it is constructed.
    /// </summary>
    [Serializable]
    internal sealed class CacheRefreshWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Random rnd;
        public FSharpList<Misc.logicalFileWithTagInfoAllTogether> filesAnnotated;
        public DateTime curTime;
        public int idHandler;

        internal CacheRefreshWorkflow(Random rnd, FSharpList<Misc.logicalFileWithTagInfoAllTogether> filesAnnotated, DateTime curTime, int idHandler)
        {
            this.rnd = rnd;
            this.filesAnnotated = filesAnnotated;
            this.curTime = curTime;
            this.idHandler = idHandler;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Random.Next returns a non-negative int below int.MaxValue. The Random is captured
            // from the caller, so successive runs draw successive values from one sequence.
            int msgGroupId = rnd.Next();
            var updateElement = new XElement(XName.Get("update_your_cache"));

            // For runs FileElementWriter once per list item, in order. An empty filesAnnotated
            // leaves the update element with no file children, and the stamp step still runs.
            FSharpAsync<Unit> writeFiles = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Misc.logicalFileWithTagInfoAllTogether>(
                filesAnnotated, new FileElementWriter(idHandler, updateElement));
            FSharpAsync<Unit> stamp = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new CacheStampUpdate(curTime, idHandler, msgGroupId, updateElement));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ResumeHolder(stamp);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCacheStep(writeFiles, continuation));
        }
    }

    /// <summary>
    /// Continuation that ignores unit and returns the delayed CacheRefreshWorkflow.
    /// </summary>
    [Serializable]
    internal sealed class RefreshContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal RefreshContinuation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the empty check step, then the refresh returned by part2.
    /// </summary>
    [Serializable]
    internal sealed class BindRefreshStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal BindRefreshStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    /// Maps a handler id to that handler's refresh workflow. The captured Random, message list,
    /// files and time are shared by every id it is applied to.
    /// </summary>
    [Serializable]
    internal sealed class HandlerRefreshWorkflow : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public Random rnd;
        public FSharpList<messageFromOverlayHandler> messaggiDaOverlayHandler0;
        public FSharpList<Misc.logicalFileWithTagInfoAllTogether> filesAnnotated;
        public DateTime curTime;

        internal HandlerRefreshWorkflow(Random rnd, FSharpList<messageFromOverlayHandler> messaggiDaOverlayHandler0, FSharpList<Misc.logicalFileWithTagInfoAllTogether> filesAnnotated, DateTime curTime)
        {
            this.rnd = rnd;
            this.messaggiDaOverlayHandler0 = messaggiDaOverlayHandler0;
            this.filesAnnotated = filesAnnotated;
            this.curTime = curTime;
        }

        public override FSharpAsync<Unit> Invoke(int idHandler)
        {
            // An empty message list is reported through fail2 before any workflow is built. The
            // check happens when Invoke is called, not when the returned async runs.
            if (messaggiDaOverlayHandler0.IsEmpty)
            {
                Tabbles_decl.fail2<Unit>("impossibile che i messaggi siano vuoti");
            }
            // check is an empty step, so binding it only defers the refresh until the returned
            // async is started.
            FSharpAsync<Unit> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            FSharpAsync<Unit> refresh = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new CacheRefreshWorkflow(rnd, filesAnnotated, curTime, idHandler));
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new RefreshContinuation(refresh);
            return AsyncPrimitives.MakeAsync<Unit>(new BindRefreshStep(check, continuation));
        }
    }

    /// <summary>
    /// Same stateless empty body as EmptyWorkflow, with its own shared instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptyRefreshWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyRefreshWorkflow Instance = new EmptyRefreshWorkflow();

        internal EmptyRefreshWorkflow()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that ignores unit and returns the stored second computation.
    /// </summary>
    [Serializable]
    internal sealed class FinalContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal FinalContinuation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed partial class BindFinalStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Same shape as the other bind steps: computation1 runs first, then the async part2
        /// returns.
        /// </summary>
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    }
}
