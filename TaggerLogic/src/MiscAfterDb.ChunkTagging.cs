/*
 * Builds, out of hand-made F# async closures, the step that handles one chunk when a folder's file
 * chunks are tagged. ChunkTagFunction takes a chunk index and a chunk and returns a delayed async.
 * When that async runs, it works out a progress fraction, waits for Tabbles_decl.disp(), writes
 * the fraction to the task's progress bar and asks currentTaskCancelRequested(null) whether to
 * stop. It then either throws UserAbortedTaggingFileChunks or passes the same folder, chunk list,
 * index and chunk to ChunkTaggingState. Each stage copies these values into the next closure, and
 * the other classes are small bind, return, adder and folder-name helpers.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using static dbFunctionsWithTransactions;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    /// <summary>
    /// Adapter that, once started, runs computation and feeds its tagResult to binder; the optional
    /// tagResult from the binder's async becomes this async's result. It needs
    /// AsyncPrimitives.MakeAsync to become an FSharpAsync.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindOptionTag : FSharpFunc<AsyncActivation<FSharpOption<tagResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<tagResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<tagResult, FSharpAsync<FSharpOption<tagResult>>> binder;

        [DebuggerNonUserCode]
        internal AsyncBindOptionTag(FSharpAsync<tagResult> computation, FSharpFunc<tagResult, FSharpAsync<FSharpOption<tagResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<tagResult>> ctxt)
        {
            // Bind continues in the caller's activation context, so cancellation and error
            // handling carry through into the binder's async.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes at once with the stored optional tagResult, which may be None, and does no other
    /// work first.
    /// </summary>
    [Serializable]
    internal sealed class AsyncReturnOptionTag : FSharpFunc<AsyncActivation<FSharpOption<tagResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<tagResult> value;

        [DebuggerNonUserCode]
        internal AsyncReturnOptionTag(FSharpOption<tagResult> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<tagResult>> ctxt)
        {
            return AsyncActivation<FSharpOption<tagResult>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class ChunkTaggingState : FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>>
    {
        /// <summary>
        /// ChunkTaggingState receives the folder, chunk list, index and chunk that
        /// ChunkTagContinuation captured. It is handed to DefaultAsyncBuilder.Delay, so its body
        /// runs only when that async starts, which is after the cancel check has passed.
        /// </summary>
        public taskTagFolder TaskFolder;

        public FSharpList<ctInDbFormat[]> chunks;

        public int i;

        public ctInDbFormat[] chunk;

        [DebuggerNonUserCode]
        internal ChunkTaggingState(taskTagFolder TaskFolder, FSharpList<ctInDbFormat[]> chunks, int i, ctInDbFormat[] chunk)
        {
            this.TaskFolder = TaskFolder;
            this.chunks = chunks;
            this.i = i;
            this.chunk = chunk;
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the async it was built with, so that a bind can
    /// continue into an async that has already been built but is still delayed.
    /// </summary>
    [Serializable]
    internal sealed class DeferredTagComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<tagResult>> computation2;

        [DebuggerNonUserCode]
        internal DeferredTagComputation(FSharpAsync<FSharpOption<tagResult>> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<FSharpOption<tagResult>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 to completion and only then calls part2. ChunkTagContinuation passes the
    /// no-op Zero as computation1, so this only puts the delayed tagging async after an empty first
    /// step.
    /// </summary>
    [Serializable]
    internal sealed class UnitThenTagStep : FSharpFunc<AsyncActivation<FSharpOption<tagResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> part2;

        [DebuggerNonUserCode]
        internal UnitThenTagStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<tagResult>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Receives the cancel flag as its argument. Its four fields are the values ProgressReportStep
    /// was built with, passed on unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ChunkTagContinuation : FSharpFunc<bool, FSharpAsync<FSharpOption<tagResult>>>
    {
        public taskTagFolder TaskFolder;

        public FSharpList<ctInDbFormat[]> chunks;

        public int i;

        public ctInDbFormat[] chunk;

        [DebuggerNonUserCode]
        internal ChunkTagContinuation(taskTagFolder TaskFolder, FSharpList<ctInDbFormat[]> chunks, int i, ctInDbFormat[] chunk)
        {
            this.TaskFolder = TaskFolder;
            this.chunks = chunks;
            this.i = i;
            this.chunk = chunk;
        }

        public override FSharpAsync<FSharpOption<tagResult>> Invoke(bool mus)
        {
            FSharpAsync<Unit> item;
            // True means a cancel was requested. The exception is thrown before ChunkTaggingState
            // is created, so tagging for this chunk is never built.
            if (mus)
            {
                throw new UserAbortedTaggingFileChunks();
            }
            else
            {
                // Zero() is an async that completes with unit and does nothing, giving the false
                // branch a first step to bind the tagging after.
                item = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpAsync<Unit> computation1 = item;
            // Delay wraps ChunkTaggingState so that its work starts only when the returned async
            // runs, not while this chain is being put together.
            FSharpAsync<FSharpOption<tagResult>> item3 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ChunkTaggingState(TaskFolder, chunks, i, chunk));
            FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> part2 = new DeferredTagComputation(item3);
            return AsyncPrimitives.MakeAsync(new UnitThenTagStep(computation1, part2));
        }
    }

    /// <summary>
    /// Binds the cancel flag from currentTaskCancelRequested(null) to ChunkTagContinuation.
    /// </summary>
    [Serializable]
    internal sealed class BoolBindTagOption : FSharpFunc<AsyncActivation<FSharpOption<tagResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<FSharpOption<tagResult>>> binder;

        [DebuggerNonUserCode]
        internal BoolBindTagOption(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<FSharpOption<tagResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<tagResult>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Holds the fraction that ProgressFractionStep has already worked out, together with the
    /// values it forwards to ChunkTagContinuation.
    /// </summary>
    [Serializable]
    internal sealed class ProgressReportStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>>
    {
        public taskTagFolder TaskFolder;

        public FSharpList<ctInDbFormat[]> chunks;

        public int i;

        public ctInDbFormat[] chunk;

        /// <summary>
        /// For i between 0 and the chunk count this lies between 0.0 and 1.0, and it is 1.0 when
        /// the count is zero.
        /// </summary>
        public double progressBarValue;

        [DebuggerNonUserCode]
        internal ProgressReportStep(taskTagFolder TaskFolder, FSharpList<ctInDbFormat[]> chunks, int i, ctInDbFormat[] chunk, double progressBarValue)
        {
            this.TaskFolder = TaskFolder;
            this.chunks = chunks;
            this.i = i;
            this.chunk = chunk;
            this.progressBarValue = progressBarValue;
        }

        public override FSharpAsync<FSharpOption<tagResult>> Invoke(Unit _arg190)
        {
            // The bar is set before currentTaskCancelRequested(null) is asked whether to stop, so a cancelled run still
            // leaves the bar at this chunk's fraction.
            TaskFolder.taPb.Value = progressBarValue;
            // The bool from currentTaskCancelRequested(null) goes to ChunkTagContinuation, and true aborts the run
            // before this chunk is tagged.
            FSharpAsync<bool> computation = currentTaskCancelRequested(null);
            FSharpFunc<bool, FSharpAsync<FSharpOption<tagResult>>> binder = new ChunkTagContinuation(TaskFolder, chunks, i, chunk);
            // MakeAsync turns the bind adapter into an FSharpAsync, which is returned without
            // being started; the enclosing Bind runs it.
            return AsyncPrimitives.MakeAsync(new BoolBindTagOption(computation, binder));
        }
    }

    /// <summary>
    /// Binds Tabbles_decl.disp() to ProgressReportStep.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindTagOption : FSharpFunc<AsyncActivation<FSharpOption<tagResult>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> binder;

        [DebuggerNonUserCode]
        internal UnitBindTagOption(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<tagResult>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs when the async returned by ChunkTagFunction is started, and computes the bar value from
    /// the index and the chunk count.
    /// </summary>
    [Serializable]
    internal sealed class ProgressFractionStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>>
    {
        public taskTagFolder TaskFolder;

        public FSharpList<ctInDbFormat[]> chunks;

        public double numChunksFloat;

        public int i;

        public ctInDbFormat[] chunk;

        [DebuggerNonUserCode]
        internal ProgressFractionStep(taskTagFolder TaskFolder, FSharpList<ctInDbFormat[]> chunks, double numChunksFloat, int i, ctInDbFormat[] chunk)
        {
            this.TaskFolder = TaskFolder;
            this.chunks = chunks;
            this.numChunksFloat = numChunksFloat;
            this.i = i;
            this.chunk = chunk;
        }

        public override FSharpAsync<FSharpOption<tagResult>> Invoke(Unit unitVar)
        {
            double progressBarValue;
            // With a count of zero, the division would give NaN for i = 0 or infinity otherwise,
            // so the bar is reported as full instead.
            if (numChunksFloat == 0.0)
            {
                progressBarValue = 1.0;
            }
            else
            {
                // An int divided by a double is floating-point division. For example, i = 2 with 5
                // chunks gives 0.4, and i = 0 gives 0.0, so with a zero-based i the bar shows the
                // share of chunks before this one.
                progressBarValue = i / numChunksFloat;
            }

            // The progress step is bound after Tabbles_decl.disp(), so the progress bar is written only
            // once that async has completed. Swapping the order would set the bar before
            // Tabbles_decl.disp() finishes.
            FSharpAsync<Unit> computation = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<FSharpOption<tagResult>>> binder = new ProgressReportStep(TaskFolder, chunks, i, chunk, progressBarValue);
            return AsyncPrimitives.MakeAsync(new UnitBindTagOption(computation, binder));
        }
    }

    /// <summary>
    /// Starting closure of the chain, which takes an (int, chunk) pair. It captures the folder
    /// task, the chunk list and the chunk count already converted to double.
    /// </summary>
    [Serializable]
    internal sealed class ChunkTagFunction : OptimizedClosures.FSharpFunc<int, ctInDbFormat[], FSharpAsync<FSharpOption<tagResult>>>
    {
        public taskTagFolder TaskFolder;

        public FSharpList<ctInDbFormat[]> chunks;

        public double numChunksFloat;

        [DebuggerNonUserCode]
        internal ChunkTagFunction(taskTagFolder TaskFolder, FSharpList<ctInDbFormat[]> chunks, double numChunksFloat)
        {
            this.TaskFolder = TaskFolder;
            this.chunks = chunks;
            this.numChunksFloat = numChunksFloat;
        }

        public override FSharpAsync<FSharpOption<tagResult>> Invoke(int i, ctInDbFormat[] chunk)
        {
            // Only a delayed async is built here. The fraction, disp(), the progress-bar write and
            // the cancel check all happen each time the async is started, so building asyncs for
            // many chunks up front causes none of them.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProgressFractionStep(TaskFolder, chunks, numChunksFloat, i, chunk));
        }
    }

    /// <summary>
    /// Completes immediately with unit, which F# represents as null, hence the null result. A
    /// single shared instance is made in the static constructor.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessAsync Instance;

        [DebuggerNonUserCode]
        internal UnitSuccessAsync()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static UnitSuccessAsync()
        {
            Instance = new UnitSuccessAsync();
        }
    }

    /// <summary>
    /// Unit-to-async function that returns a new no-op async built on UnitSuccessAsync.Instance, so
    /// it can act as a binder that ends a unit chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory11 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory11 Instance;

        [DebuggerNonUserCode]
        internal UnitAsyncFactory11()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg194)
        {
            return AsyncPrimitives.MakeAsync(UnitSuccessAsync.Instance);
        }

        static UnitAsyncFactory11()
        {
            Instance = new UnitAsyncFactory11();
        }
    }
    /// <summary>
    /// Runs computation and then the unit async returned by binder; the whole async completes when
    /// that second async does.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Stateless two-argument adder shared through one static Instance; for example, Invoke(3, 4)
    /// returns 7.
    /// </summary>
    [Serializable]
    internal sealed class IntAddClosure : OptimizedClosures.FSharpFunc<int, int, int>
    {
        internal static readonly IntAddClosure Instance;

        [DebuggerNonUserCode]
        internal IntAddClosure()
        {
        }

        public override int Invoke(int a, int b)
        {
            return a + b;
        }

        static IntAddClosure()
        {
            Instance = new IntAddClosure();
        }
    }

    /// <summary>
    /// Completes at once with the stored string. TaskFolderNameAsync uses it when it falls back to
    /// the full folder path.
    /// </summary>
    [Serializable]
    internal sealed class StringSuccessAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string value;

        [DebuggerNonUserCode]
        internal StringSuccessAsync(string value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as StringSuccessAsync; TaskFolderNameAsync uses this one when a file name
    /// was found.
    /// </summary>
    [Serializable]
    internal sealed class FileNameAsync : FSharpFunc<AsyncActivation<string>, AsyncReturn>
    {
        public string x;

        [DebuggerNonUserCode]
        internal FileNameAsync(string x)
        {
            this.x = x;
        }

        public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
        {
            return AsyncActivation<string>.Success(ctxt, x);
        }
    }

    /// <summary>
    /// Yields a display name for the task's folder as an async string, worked out when the async is
    /// invoked.
    /// </summary>
    [Serializable]
    internal sealed class TaskFolderNameAsync : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public taskTagFolder TaskFolder;

        [DebuggerNonUserCode]
        internal TaskFolderNameAsync(taskTagFolder TaskFolder)
        {
            this.TaskFolder = TaskFolder;
        }

        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            // Path.GetFileName returns the part after the last directory separator. A path such as
            // C:\Docs\Photos gives Photos, while a root such as C:\ or a path ending in a
            // separator gives an empty result.
            string fileName = Path.GetFileName(TaskFolder.taFolder.fiPath);
            if (string.Equals(fileName, ""))
            {
                // When there is no last segment, the whole path is used instead, so a root folder
                // is named by its full path.
                string x = TaskFolder.taFolder.fiPath;
                return AsyncPrimitives.MakeAsync(new StringSuccessAsync(x));
            }

            string x2 = fileName;
            return AsyncPrimitives.MakeAsync(new FileNameAsync(x2));
        }
    }

    [Serializable]
    internal sealed partial class TabbleCountContinuation : FSharpFunc<string, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Count captured when this continuation is built. The class maps a string, the type that
        /// TaskFolderNameAsync yields, to a unit async.
        /// </summary>
        public int howManyCtsIncreasedTheirTabbles;

        [DebuggerNonUserCode]
        internal TabbleCountContinuation(int howManyCtsIncreasedTheirTabbles)
        {
            this.howManyCtsIncreasedTheirTabbles = howManyCtsIncreasedTheirTabbles;
        }
    }

    /// <summary>
    /// Runs a string async, hands the string to binder and completes when the returned unit async
    /// does. Its types fit TaskFolderNameAsync as the computation and a string-to-unit step such as
    /// TabbleCountContinuation as the binder.
    /// </summary>
    [Serializable]
    internal sealed class StringBindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<string> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal StringBindUnitAsync(FSharpAsync<string> computation, FSharpFunc<string, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
