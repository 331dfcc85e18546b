/*
 * Moves a file's database record with its tags through a stored procedure, then, unless only
 * simulating, updates the file side and the shared lists of moved and renamed files, and finally
 * reports an outcome. The work is built as a chain of F# async closures. MoveFileCheckAsync
 * reaches the stored procedure through ccr_toDel, MoveFileCheck and MoveFileCheckBody, and yields
 * a (moved, error code) pair. BindMoveCheck can feed such a pair to MoveFileAfterCheck, which
 * turns error code 1 into a too-long-path result. Otherwise MoveFileAfterCheck runs the file-side
 * update unless simulating, and then builds the result in NotifyAndBuildResult, which may also
 * wake the thread that updates the file panels.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static dbFunctionsWithTransactions;
using static Tabbles_decl;

/// <summary>
/// these functions access variables in misc.fs, which is why these functions are stored here and not in dbfunctions.fs.
/// </summary>
public static partial class MiscAfterDb
{
    /// <summary>
    /// Whether moving a file wakes the thread that updates the file panels at once.
    /// </summary>
    public sealed class wakeUpThreads : FsStructural<wakeUpThreads>
    {
        /// <summary>
        /// Private, so the only instances are the two static ones below: tag 0 means wake the
        /// thread, tag 1 means don't.
        /// </summary>
        private wakeUpThreads(int tag) : base(tag)
        {
        }

        public static wakeUpThreads WakeUpThreadsYes { get; } = new wakeUpThreads(0);
        public static wakeUpThreads DoNotWakeUpThreads { get; } = new wakeUpThreads(1);
        /// <summary>
        /// Callers test the case through these flags rather than comparing tags; each of the two
        /// singletons sets exactly one of them.
        /// </summary>
        public bool IsWakeUpThreadsYes => _tag == 0;
        public bool IsDoNotWakeUpThreads => _tag == 1;
    }

    /// <summary>
    /// Moves the record of a file, with its tags, from lfOld to lfNew (or only checks it, with
    /// simulate).
    /// </summary>
    public static FSharpAsync<moveFileInDbResult> dbMoveSingleCtWithTags(movedOrRenamed mor, wakeUpThreads wakeUpThread, fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate)
    {
        // Wraps the work in Delay, so nothing touches the database until the returned async is
        // started, and each start runs it again.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<moveFileInDbResult>(new MoveFileAsyncFunc(mor, wakeUpThread, lfOld, lfNew, simulate));
    }

    /// <summary>
    /// The stored procedure: whether the record was moved, and its error code (1: the new path is
    /// too long).
    /// </summary>
    internal sealed class MoveFileCheckBody : FSharpFunc<Unit, FSharpAsync<Tuple<bool, int>>>
    {
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        public bool simulate;
        public userData UserData;
        public tabblesEntities dd;

        internal MoveFileCheckBody(fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate, userData ud, tabblesEntities dd)
        {
            this.lfOld = lfOld;
            this.lfNew = lfNew;
            this.simulate = simulate;
            this.UserData = ud;
            this.dd = dd;
        }

        /// <summary>
        /// Calls the stored procedure synchronously and wraps the outcome in an already-completed
        /// async.
        /// </summary>
        public override FSharpAsync<Tuple<bool, int>> Invoke(Unit unitVar)
        {
            // Nullable holders for the procedure's output parameters; each stays null if the
            // procedure doesn't set it, and the return line maps that to a default.
            int? noAuth = null;
            bool? moved = null;
            int? error = null;
            // The loop body is empty because only the output parameters are wanted; enumerating
            // the result set drives the call through, and noAuth, moved and error are read only
            // after it.
            foreach (moveSingleCtWithTagsResult r in dd.moveSingleCtWithTags(UserData.udUserName, UserData.udPassword, ref noAuth, lfOld.fiPath, lfNew.fiPath, lfOld.fiMachineName, lfNew.fiMachineName, lfOld.fiOrganization, lfNew.fiOrganization, simulate, ref moved, ref error))
            {
            }
            // The authorization output is checked before any result is returned, so a call with a
            // refused login doesn't yield a move outcome.
            Misc.failIfNoAuth(noAuth);
            // A null output becomes false or 0: with moved null and error null the pair is (false,
            // 0), which MoveFileAfterCheck reports as MvdErrorFileNotInDb.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new Tuple<bool, int>(moved.HasValue && moved.Value, error.HasValue ? error.Value : 0));
        }
    }

    internal sealed partial class MoveFileCheck : FSharpFunc<tabblesEntities, FSharpAsync<Tuple<bool, int>>>
    {
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        public bool simulate;
        public userData UserData;

        [DebuggerNonUserCode]
        internal MoveFileCheck(fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate, userData ud)
        {
            this.lfOld = lfOld;
            this.lfNew = lfNew;
            this.simulate = simulate;
            this.UserData = ud;
        }

        public override FSharpAsync<Tuple<bool, int>> Invoke(tabblesEntities dd)
        {
            // The entity context dd is handed on to the body, which runs the procedure only when
            // the delayed async is started.
            return /*In F#: async {}.*/ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<bool, int>>(new MoveFileCheckBody(lfOld, lfNew, simulate, UserData, dd));
        }
    }
    [Serializable]
    internal sealed class MoveFileCheckAsync : FSharpFunc<Unit, FSharpAsync<Tuple<bool, int>>>
    {
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        public bool simulate;
        public userData ud;
        [DebuggerNonUserCode]
        internal MoveFileCheckAsync(fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate, userData ud)
        {
            this.lfOld = lfOld;
            this.lfNew = lfNew;
            this.simulate = simulate;
            this.ud = ud;
        }

        public override FSharpAsync<Tuple<bool, int>> Invoke(Unit unitVar)
        {
            // ccr_toDel receives a function from a tabblesEntities context to the check, so the
            // context is supplied there and not kept by this closure.
            return sqlServerInterop.ccr_toDel<Tuple<bool, int>>(new MoveFileCheck(lfOld, lfNew, simulate, ud));
        }
    }

    [Serializable]
    internal sealed class ReturnMoveResult : FSharpFunc<AsyncActivation<moveFileInDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public moveFileInDbResult value;
        [DebuggerNonUserCode]
        internal ReturnMoveResult(moveFileInDbResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<moveFileInDbResult> ctxt)
        {
            // Completes the async at once with the stored result; MoveFileAfterCheck uses this to
            // end the chain early with MvdErrorNewPathTooLong.
            return AsyncActivation<moveFileInDbResult>.Success(ctxt, this.value);
        }
    }
    [Serializable]
    internal sealed class RecordMovedFile : FSharpFunc<Unit, Unit>
    {
        public movedOrRenamed mor;
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        [DebuggerNonUserCode]
        internal RecordMovedFile(movedOrRenamed mor, fileInDbFormat lfOld, fileInDbFormat lfNew)
        {
            this.mor = mor;
            this.lfOld = lfOld;
            this.lfNew = lfNew;
        }

        public override Unit Invoke(Unit unitVar0)
        {        
            // A move and a rename go to two different lists; each entry is the (old, new) pair,
            // added at the head, so the newest entry comes first.
            if (this.mor.IsMorMoved)        
            {
                // Assigns a new list to a shared static field by reading and then writing it; this
                // closure is run only through critSec in MoveFileThenUpdate.
                Misc.gFilesToUpdateInFpanelsBecauseMovedManually =
                FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(Tuple.Create<fileInDbFormat, fileInDbFormat>(this.lfOld, this.lfNew), Misc.gFilesToUpdateInFpanelsBecauseMovedManually);
            }
            else
            {
                Misc.gFilesToUpdateInFpanelsBecauseRenamed =
                FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(Tuple.Create<fileInDbFormat, fileInDbFormat>(this.lfOld, this.lfNew), Misc.gFilesToUpdateInFpanelsBecauseRenamed);
            }
            // Queued for both moved and renamed files, keyed by the new path only.
            Misc.gFilesToCallShChangeNotifyFlushEvery3Secs.Enqueue(this.lfNew.fiPath);
            // F# unit is null in C#, so null is the only value this function returns.
            return /*In F#: ()*/null;
        }
    }

    [Serializable]
    internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes an async of unit with null, the C# form of F# unit.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Shared instance: the closure holds no state, so one object serves every call.
        /// </summary>
        internal static readonly ReturnUnit Instance = new ReturnUnit();
    }
    [Serializable]
    internal sealed class UnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            // Gives an async that completes at once with unit; used as the last step after
            // recording the moved file.
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnit.Instance);
        }

        internal static readonly UnitAsync Instance = new UnitAsync();
    }
    [Serializable]
    internal sealed class BindUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then passes its unit result to binder; BindUnitStep below has the
            // same shape.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    [Serializable]
    internal sealed class MoveFileThenUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public movedOrRenamed mor;
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        [DebuggerNonUserCode]
        internal MoveFileThenUpdate(movedOrRenamed mor, fileInDbFormat lfOld, fileInDbFormat lfNew)
        {
            this.mor = mor;
            this.lfOld = lfOld;
            this.lfNew = lfNew;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            // Runs synchronously when this step is invoked, before the recording step below, with
            // the old and new paths and whether the old entry is a directory.
            Misc.moveXmlAndPossiblyCloneFolder(this.lfOld.fiPath, this.lfNew.fiPath, this.lfOld.fiIsDir);
            // The shared lists are updated through critSec, which is given RecordMovedFile, and
            // only after the file-side move above has returned.
            FSharpAsync<Unit> computation = critSec<Unit>(new RecordMovedFile(mor, lfOld, lfNew));

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsync.Instance;
            // Binds the recording step to a no-op async, so the whole step finishes with unit
            // after the lists are updated.
            return /*In F#: async.Bind*/AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync2(computation, binder));
        }
    }
    [Serializable]
    internal sealed class BindUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs computation, then binder; MoveFileAfterCheck uses this to run bg() before
            // MoveFileThenUpdate.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    [Serializable]
    internal sealed class ReturnMoveFileResult : FSharpFunc<AsyncActivation<moveFileInDbResult>, AsyncReturn>
    {
        public moveFileInDbResult ret;
        [DebuggerNonUserCode]
        internal ReturnMoveFileResult(moveFileInDbResult ret)
        {
            this.ret = ret;
        }

        public override AsyncReturn Invoke(AsyncActivation<moveFileInDbResult> ctxt)
        {
            return AsyncActivation<moveFileInDbResult>.Success(ctxt, this.ret);
        }
    }
    [Serializable]
    internal sealed class DelayMoveFileResult : FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>>
    {
        public moveFileInDbResult ret;
        [DebuggerNonUserCode]
        internal DelayMoveFileResult(moveFileInDbResult ret)
        {
            this.ret = ret;
        }

        public override FSharpAsync<moveFileInDbResult> Invoke(Unit unitVar)
        {
            // Called each time the delayed async starts, and completes it with the result captured
            // at construction.
            return AsyncPrimitives.MakeAsync<moveFileInDbResult>(new ReturnMoveFileResult(ret));
        }
    }
    [Serializable]
    internal sealed class ConstantMoveFileResultAsync : FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<moveFileInDbResult> computation2;
        [DebuggerNonUserCode]
        internal ConstantMoveFileResultAsync(FSharpAsync<moveFileInDbResult> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<moveFileInDbResult> Invoke(Unit unitVar0)
        {
            // Ignores its unit argument and returns the same async every time; ResultAsyncWrapper
            // below has the same shape.
            return this.computation2;
        }
    }
    [Serializable]
    internal sealed class BindMoveFileResult : FSharpFunc<AsyncActivation<moveFileInDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2;
        [DebuggerNonUserCode]
        internal BindMoveFileResult(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<moveFileInDbResult> ctxt)
        {
            // Runs computation1 for its effects, then continues with the async part2 returns,
            // whose result becomes the whole result.
            return AsyncPrimitives.Bind<moveFileInDbResult, Unit>(ctxt, this.computation1, this.part2);
        }
    }
    [Serializable]
    internal sealed class NotifyAndBuildResult : FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>>
    {
        public wakeUpThreads wakeUpThread;
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        public bool modified;
        [DebuggerNonUserCode]
        internal NotifyAndBuildResult(wakeUpThreads wakeUpThread, fileInDbFormat lfOld, fileInDbFormat lfNew, bool modified)
        {
            this.wakeUpThread = wakeUpThread;
            this.lfOld = lfOld;
            this.lfNew = lfNew;
            this.modified = modified;
        }

        public override FSharpAsync<moveFileInDbResult> Invoke(Unit unitVar)
        {
            // The moved flag alone picks the outcome: true gives MvdOk carrying both paths, false
            // gives MvdErrorFileNotInDb; the too-long case is already handled in
            // MoveFileAfterCheck.
            moveFileInDbResult a = this.modified ?
                //In F#: MvdOk
                moveFileInDbResult.NewMvdOk(this.lfOld, this.lfNew) :
                //In F#: MvdErrorFileNotInDb
                moveFileInDbResult.MvdErrorFileNotInDb;

            // This runs only when the delayed async reaches it, that is after the file-side step
            // bound before it in MoveFileAfterCheck has finished, so the panel thread is woken
            // after the lists are updated; it also runs when simulating.
            if (this.wakeUpThread.IsWakeUpThreadsYes)
            {
                Misc.wakeUpThreadWhoUpdatesFilePanel();
            }
            // Zero is an async that does nothing, so the bind below only wraps the already
            // computed result.
            FSharpAsync<Unit> source = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

            FSharpAsync<Unit> b = source;
            
            // a is fixed here, so the returned async yields the same value however many times it
            // is started.
            FSharpAsync<moveFileInDbResult> c = /*In F#: async {}.*/ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<moveFileInDbResult>(new DelayMoveFileResult(a));
            FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2 = new ConstantMoveFileResultAsync(c);

            return AsyncPrimitives.MakeAsync<moveFileInDbResult>(new BindMoveFileResult(b, part2));
        }
    }
    [Serializable]
    internal sealed class ResultAsyncWrapper : FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<moveFileInDbResult> computation2;
        [DebuggerNonUserCode]
        internal ResultAsyncWrapper(FSharpAsync<moveFileInDbResult> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<moveFileInDbResult> Invoke(Unit unitVar0)
        {
            // Ignores its unit argument and hands back the stored async, so part2 needs no value
            // from the step before.
            return this.computation2;
        }
    }
    [Serializable]
    internal sealed class BindResultAsync : FSharpFunc<AsyncActivation<moveFileInDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2;
        [DebuggerNonUserCode]
        internal BindResultAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<moveFileInDbResult> ctxt)
        {
            // Runs the file-side step (or the Zero placeholder when simulating) and only then
            // starts the result-building async.
            return AsyncPrimitives.Bind<moveFileInDbResult, Unit>(ctxt, this.computation1, this.part2);
        }
    }
    [Serializable]
    internal sealed class MoveFileAfterCheck : FSharpFunc<Tuple<bool, int>, FSharpAsync<moveFileInDbResult>>
    {
        public movedOrRenamed mor;
        public wakeUpThreads wakeUpThread;
        public fileInDbFormat lfOld;
        public fileInDbFormat lfNew;
        public bool simulate;
        [DebuggerNonUserCode]
        internal MoveFileAfterCheck(movedOrRenamed mor, wakeUpThreads wakeUpThread, fileInDbFormat lfOld, fileInDbFormat lfNew, bool simulate)
        {
            this.mor = mor;
            this.wakeUpThread = wakeUpThread;
            this.lfOld = lfOld;
            this.lfNew = lfNew;
            this.simulate = simulate;
        }

        public override FSharpAsync<moveFileInDbResult> Invoke(Tuple<bool, int> _arg2)
        {
            bool item = _arg2.Item1;
            // Error code 1 is checked before the moved flag: (true, 1) still gives
            // MvdErrorNewPathTooLong, and no file-side work or panel wake-up follows.
            if (_arg2.Item2 == 1)
            {
                return /*In F#: async {}.Return*/AsyncPrimitives.MakeAsync<moveFileInDbResult>(new ReturnMoveResult(moveFileInDbResult.MvdErrorNewPathTooLong));
            }
            // With simulate true this is Zero and nothing on the file side changes. Otherwise bg()
            // runs first, then MoveFileThenUpdate. The choice depends only on simulate, not on the
            // moved flag, so (false, 0) without simulate still runs the file-side steps before
            // reporting MvdErrorFileNotInDb.
            FSharpAsync<Unit> source = this.simulate ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() :
            AsyncPrimitives.MakeAsync<Unit>(new BindUnitStep(Tabbles_decl.bg(), new MoveFileThenUpdate(mor, lfOld, lfNew)));
            
            FSharpAsync<Unit> computation1 = source;         

            // Delayed, so NotifyAndBuildResult, and with it the optional panel wake-up, runs only
            // after computation1 completes; for (true, 0) this yields MvdOk(lfOld, lfNew).
            FSharpAsync<moveFileInDbResult> computation2 = /*In F#: async {}.*/ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<moveFileInDbResult>(new NotifyAndBuildResult(wakeUpThread, lfOld, lfNew, item));
            FSharpFunc<Unit, FSharpAsync<moveFileInDbResult>> part2 = new ResultAsyncWrapper(computation2);
            // Runs the file-side step first, then the result step; the result of the whole chain
            // is the moveFileInDbResult from NotifyAndBuildResult.
            return AsyncPrimitives.MakeAsync<moveFileInDbResult>(new BindResultAsync(computation1, part2));
        }
    }

    [Serializable]
    internal sealed class BindMoveCheck : FSharpFunc<AsyncActivation<moveFileInDbResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<bool, int>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<bool, int>, FSharpAsync<moveFileInDbResult>> binder;
        [DebuggerNonUserCode]
        internal BindMoveCheck(FSharpAsync<Tuple<bool, int>> computation, FSharpFunc<Tuple<bool, int>, FSharpAsync<moveFileInDbResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<moveFileInDbResult> ctxt)
        {
            // Runs computation to get the (moved, error code) pair, then hands that pair to
            // binder, which for MoveFileAfterCheck decides the outcome.
            return AsyncPrimitives.Bind<moveFileInDbResult, Tuple<bool, int>>(ctxt, this.computation, this.binder);
        }
    }
}
