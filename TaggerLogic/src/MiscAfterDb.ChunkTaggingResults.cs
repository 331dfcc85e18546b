/*
 * Closure objects make up one async flow that tags a folder's files. TagChunksAsync2 numbers the
 * chunks with ChunkTagFunction2, which delays a per-chunk progress step. It runs the resulting
 * asyncs through Misc.execTasks and Misc.selsomAsync, then binds the collected UntagResult list
 * into ApplyResultsBinder. The Bind*, Sequence* and Continue* classes each run one async and pass
 * its value to a continuation. TryWithUnitAsync3 sends every exception to HandleTaggingException.
 * RemoveTaskAsync runs the window-removal async for a task and then completes with unit.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using UntagResult = dbFunctionsWithTransactions.untagResultSingleFile;

public static partial class MiscAfterDb
{
    internal sealed partial class ChunkTagFunction2 : OptimizedClosures.FSharpFunc<int, Tabbles_decl.ctInDbFormat[], FSharpAsync<FSharpOption<UntagResult>>>
    {
        /// <summary>
        /// Builds the async for chunk number i, where i is the zero-based index that
        /// ListModule.MapIndexed supplies. Delay means no ReportChunkProgressAsync work happens
        /// until the returned async is started. Building the whole list of chunk asyncs therefore
        /// does no tagging by itself.
        /// </summary>
        public override FSharpAsync<FSharpOption<UntagResult>> Invoke(int i, Tabbles_decl.ctInDbFormat[] chunk)
        {
            // Each chunk's step receives the tag folder, the full chunk list and the chunk count
            // as a double, along with its own index and chunk.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<UntagResult>>(new ReportChunkProgressAsync(TagFolder, chunks, numChunksFloat, i, chunk));
        }
    }

    /// <summary>
    /// Curried two-argument int addition with no state, so the single shared Instance serves every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class IntAdder : OptimizedClosures.FSharpFunc<int, int, int>
    {
        internal IntAdder()
        {
        }

        public override int Invoke(int a, int b)
        {
            return a + b;
        }

        internal static readonly IntAdder Instance = new IntAdder();
    }

    /// <summary>
    /// Completes the async at once with the captured string, through AsyncActivation.Success,
    /// without suspending.
    /// </summary>
    [Serializable]
    internal sealed class ConstantStringAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        /// <summary>
        /// Set once by the constructor and returned unchanged on every run.
        /// </summary>
        public string value;

        internal ConstantStringAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Acts like ConstantStringAsync: it succeeds immediately with its captured string. It is used
    /// for the normal file-name branch of GetTagFolderNameAsync.
    /// </summary>
    [Serializable]
    internal sealed class StringResultAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string x;

        internal StringResultAsync(string x)
        {
            this.x = x;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, x);
        }
    }

    /// <summary>
    /// Produces a display name for the folder being tagged, chosen from its path.
    /// </summary>
    [Serializable]
    internal sealed class GetTagFolderNameAsync : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public Tabbles_decl.taskTagFolder TagFolder;

        internal GetTagFolderNameAsync(Tabbles_decl.taskTagFolder tagFolder)
        {
            this.TagFolder = tagFolder;
        }

        /// <summary>
        /// Path.GetFileName returns the last path segment, so "C:\Photos" gives "Photos". When the
        /// path ends in a separator or is a bare root such as "C:\", the segment is empty. In that
        /// case the whole fiPath is returned instead, so the name is never the empty string.
        /// </summary>
        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            string fileName = System.IO.Path.GetFileName(TagFolder.taFolder.fiPath);
            // Ordinal comparison with the empty string; a null file name does not match and flows
            // to the second branch.
            if (string.Equals(fileName, ""))
            {
                string folderPath = TagFolder.taFolder.fiPath;
                return AsyncPrimitives.MakeAsync<string>(new ConstantStringAsync(folderPath));
            }
            return AsyncPrimitives.MakeAsync<string>(new StringResultAsync(fileName));
        }
    }

    [Serializable]
    internal sealed partial class DecreaseTabblesBinder : FSharpFunc<string, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Integer captured when this binder is created, so the continuation can read it after the
        /// string it binds arrives.
        /// </summary>
        public int howManyCtsDecreasedTheirTabbles;

        internal DecreaseTabblesBinder(int howManyCtsDecreasedTheirTabbles)
        {
            this.howManyCtsDecreasedTheirTabbles = howManyCtsDecreasedTheirTabbles;
        }
    }

    /// <summary>
    /// Runs a string-producing async and hands its result to the binder. The binder's async becomes
    /// the continuation's outcome through AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindStringAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<string> computation;
        public FSharpFunc<string, FSharpAsync<Unit>> binder;

        internal BindStringAsync(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, string>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class TaggingResultsState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Folder task whose tagging results this state carries forward.
        /// </summary>
        public Tabbles_decl.taskTagFolder TagFolder;
        /// <summary>
        /// Per-file results gathered from the chunk runs, held for the step that follows.
        /// </summary>
        public FSharpList<UntagResult> resTaggingL;

        internal TaggingResultsState(Tabbles_decl.taskTagFolder tagFolder, FSharpList<UntagResult> resTaggingL)
        {
            this.TagFolder = tagFolder;
            this.resTaggingL = resTaggingL;
        }
    }

    /// <summary>
    /// Sequences two unit asyncs: the binder runs only after computation succeeds. An exception in
    /// computation skips the binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync9 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync9(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class ApplyResultsBinder : FSharpFunc<FSharpList<UntagResult>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The folder task, so that applying the results can refer back to the folder that produced
        /// them.
        /// </summary>
        public Tabbles_decl.taskTagFolder TagFolder;

        internal ApplyResultsBinder(Tabbles_decl.taskTagFolder tagFolder)
        {
            this.TagFolder = tagFolder;
        }
    }

    /// <summary>
    /// Waits for the list of UntagResult and passes it to the binder. This is the point where
    /// per-chunk work joins back into one flow.
    /// </summary>
    [Serializable]
    internal sealed class BindResultsAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<UntagResult>> computation;
        public FSharpFunc<FSharpList<UntagResult>, FSharpAsync<Unit>> binder;

        internal BindResultsAsync(FSharpAsync<FSharpList<UntagResult>> computation, FSharpFunc<FSharpList<UntagResult>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<UntagResult>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Starting point of the chunked tagging: it maps the chunks to asyncs, collects their results
    /// and applies them.
    /// </summary>
    [Serializable]
    internal sealed class TagChunksAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.taskTagFolder TagFolder;
        public FSharpList<Tabbles_decl.ctInDbFormat[]> chunks;
        /// <summary>
        /// Chunk count stored as a double, handed to every chunk step.
        /// </summary>
        public double numChunksFloat;

        internal TagChunksAsync2(Tabbles_decl.taskTagFolder tagFolder, FSharpList<Tabbles_decl.ctInDbFormat[]> chunks, double numChunksFloat)
        {
            this.TagFolder = tagFolder;
            this.chunks = chunks;
            this.numChunksFloat = numChunksFloat;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // MapIndexed gives each chunk its position, and each element becomes an async that
            // yields an optional UntagResult.
            FSharpList<FSharpAsync<FSharpOption<UntagResult>>> chunkTasks = ListModule.MapIndexed<Tabbles_decl.ctInDbFormat[], FSharpAsync<FSharpOption<UntagResult>>>(new ChunkTagFunction2(TagFolder, chunks, numChunksFloat), chunks);
            // The list of optional-result asyncs goes through Misc.execTasks and then
            // Misc.selsomAsync, giving a single async that yields a plain list of UntagResult.
            FSharpAsync<FSharpList<UntagResult>> results = Misc.selsomAsync<UntagResult>(Misc.execTasks<FSharpOption<UntagResult>>(chunkTasks));
            // The binder that consumes the result list only needs the folder, not the chunks.
            FSharpFunc<FSharpList<UntagResult>, FSharpAsync<Unit>> applyResults = new ApplyResultsBinder(TagFolder);
            // Nothing runs until the returned async is started; it then awaits the results and
            // continues into ApplyResultsBinder.
            return AsyncPrimitives.MakeAsync<Unit>(new BindResultsAsync(results, applyResults));
        }
    }

    /// <summary>
    /// Maps any exception to a recovery async, so the TryWith that uses it treats every failure as
    /// handled.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        internal ExceptionToOptionHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            // Always returns Some, so no exception propagates past the guarded computation. The
            // outcome is whatever HandleTaggingException's async does.
            return FSharpOption<FSharpAsync<Unit>>.Some(MiscAfterDb.HandleTaggingException(x));
        }

        internal static readonly ExceptionToOptionHandler Instance = new ExceptionToOptionHandler();
    }

    /// <summary>
    /// Wraps a unit async so that any exception it raises is turned into HandleTaggingException's
    /// async and not left to fail the caller.
    /// </summary>
    [Serializable]
    internal sealed class TryWithUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal TryWithUnitAsync3(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOptionHandler.Instance);
        }
    }

    /// <summary>
    /// Finishes an async at once with unit; no work is done.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal UnitSuccessAsync2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is how F# unit appears in compiled code, so this is the ordinary unit result.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitSuccessAsync2 Instance = new UnitSuccessAsync2();
    }

    /// <summary>
    /// Continuation that ignores its argument and yields an async that completes immediately with
    /// unit. One shared UnitProvider instance is reused.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncProvider2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal UnitAsyncProvider2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessAsync2.Instance);
        }

        internal static readonly UnitAsyncProvider2 UnitProvider = new UnitAsyncProvider2();
    }

    /// <summary>
    /// Bind of two unit asyncs, used by RemoveTaskAsync to follow the removal with the no-op
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync4 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitAsync4(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Removes nextTask from the window by way of the supplied removeTaskFromWnd function, then
    /// ends with unit.
    /// </summary>
    [Serializable]
    internal sealed class RemoveTaskAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;

        internal RemoveTaskAsync(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // removeTaskFromWnd is invoked here, when this closure runs, but the async it returns
            // runs only when the sequence below is started.
            FSharpAsync<Unit> removal = removeTaskFromWnd.Invoke(nextTask);
            // The no-op continuation makes the overall result unit once the removal async has
            // completed.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = UnitAsyncProvider2.UnitProvider;
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitAsync4(removal, continuation));
        }
    }

    /// <summary>
    /// Continuation that ignores unit and returns the same stored async on every call.
    /// </summary>
    [Serializable]
    internal sealed class ConstantUnitAsync3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ConstantUnitAsync3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then whatever async part2 returns. part2 is only called after
    /// computation1 succeeds.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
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
    internal sealed partial class TagLoopState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The task shown in the window; together with removeTaskFromWnd it lets this state remove
        /// that task.
        /// </summary>
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        public Tabbles_decl.taskTagFolder TagFolder;
        /// <summary>
        /// The files selected for tagging; it is a mutable List, shared by reference with whoever
        /// built this state.
        /// </summary>
        public List<Tabbles_decl.fileInDbFormat> allFilesToTag;
        /// <summary>
        /// Result from an earlier pass over the content tags, kept for the next step of the loop.
        /// </summary>
        public Misc.iterCtsResult iterCtsResult;

        internal TagLoopState(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.taskTagFolder tagFolder, List<Tabbles_decl.fileInDbFormat> allFilesToTag, Misc.iterCtsResult iterCtsResult)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.TagFolder = tagFolder;
            this.allFilesToTag = allFilesToTag;
            this.iterCtsResult = iterCtsResult;
        }
    }

    /// <summary>
    /// Plain bind of two unit asyncs: it awaits computation and then runs the async that binder
    /// returns.
    /// </summary>
    [Serializable]
    internal sealed class ContinueUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal ContinueUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class TaggedFilesContinuation : FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>>
    {
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        /// <summary>
        /// The folder task, stored here under the name TaggerFolder.
        /// </summary>
        public Tabbles_decl.taskTagFolder TaggerFolder;
        /// <summary>
        /// File list shared by reference with TagLoopState when it is passed on.
        /// </summary>
        public List<Tabbles_decl.fileInDbFormat> allFilesToTag;

        internal TaggedFilesContinuation(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.taskTagFolder taggerFolder, List<Tabbles_decl.fileInDbFormat> allFilesToTag)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.TaggerFolder = taggerFolder;
            this.allFilesToTag = allFilesToTag;
        }
    }
}
