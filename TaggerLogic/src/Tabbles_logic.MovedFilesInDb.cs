/*
 * Drains the shared pending-change collections in Misc (deleted files, renamed pairs and moved
 * top-level groups) and builds the async steps that bring the database in line with moves and
 * renames made in the file system. Each Take function reads one collection and then resets it to
 * empty, so a second call made before new events arrive gets nothing. A move or rename is
 * dispatched on whether the new path is a directory: folders go through
 * startTaskMoveFolderAndChildrenInDb and yield None, while single files go through
 * dbMoveSingleCtWithTags and yield Some RcpFile only when the database reports the new path as too
 * long. ReportPathTooLong turns a list of such results into at most one error popup. The Bind
 * classes chain an inner async to a continuation through AsyncPrimitives.Bind, and the Return
 * classes complete an async with a fixed value.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System;
using System.Windows;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Function of unit that hands over the pending list of files deleted on disk but still in the
    /// database, and leaves the global list empty.
    /// </summary>
    [Serializable]
    internal sealed class TakeDeletedFiles : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpList<fileInDbFormat>>
    {
        
        
        internal TakeDeletedFiles()
        {
        }
        
        public override FSharpList<fileInDbFormat> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // The list must be read before the reset on the next line; in the other order the
            // caller would always get an empty list and the pending deletions would be lost.
            FSharpList<fileInDbFormat> result = Misc.gFilesThatWereDeletedInFileSystemAndNotYetDeletedFromDb;
            Misc.gFilesThatWereDeletedInFileSystemAndNotYetDeletedFromDb = FSharpList<fileInDbFormat>.Empty;
            return result;
        }
        
        /// <summary>
        /// The class has no fields, so this one shared instance serves every caller.
        /// </summary>
        internal static readonly TakeDeletedFiles DeletedFilesTaker = new TakeDeletedFiles();
    }
    
    /// <summary>
    /// Function of unit that hands over the pending groups of (old, new) pairs for moved top-level
    /// files or folders, one inner list per group, and empties the shared collection.
    /// </summary>
    [Serializable]
    internal sealed class TakeMovedTopLevelGroups : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>>
    {
        
        
        internal TakeMovedTopLevelGroups()
        {
        }
        
        public override FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // SeqModule.ToList builds a new immutable F# list from the collection's current
            // contents. This copy is needed because the collection is cleared in place on the next
            // line, and the copy is what the caller receives.
            FSharpList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> result = SeqModule.ToList<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(Misc.gToplevelFilesOrDirsThatWereMovedInFileSystemButNotYetInDb);
            Misc.gToplevelFilesOrDirsThatWereMovedInFileSystemButNotYetInDb.Clear();
            return result;
        }
        
        internal static readonly TakeMovedTopLevelGroups MovedGroupsTaker = new TakeMovedTopLevelGroups();
    }
    
    /// <summary>
    /// Function of unit that hands over the pending (old, new) pairs for files renamed on disk but
    /// not yet in the database, then resets the global to Empty in the same read-then-reset order
    /// as TakeDeletedFiles.
    /// </summary>
    [Serializable]
    internal sealed class TakeRenamedFiles : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>
    {
        
        
        internal TakeRenamedFiles()
        {
        }
        
        public override FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> result = Misc.gFilesThatWereRenamedInFileSystemButNotYetInDb;
            Misc.gFilesThatWereRenamedInFileSystemButNotYetInDb = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty;
            return result;
        }
        
        internal static readonly TakeRenamedFiles RenamedFilesTaker = new TakeRenamedFiles();
    }
    
    /// <summary>
    /// Async body that completes at once with the option stored in value. It does no work of its
    /// own and only passes the option to the waiting continuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnChangeOption : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpOption<Misc.resultChangePathFileOrFolder> value;
        
        internal ReturnChangeOption(FSharpOption<Misc.resultChangePathFileOrFolder> value)
        {
            this.value = value;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>> ctxt)
        {
            return AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>.Success(ctxt, this.value);
        }
    }
    
    [Serializable]
    internal sealed class EmptyChangeOptionAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>>
    {
        
        
        internal EmptyChangeOptionAsync()
        {
        }
        
        /// <summary>
        /// The argument is ignored. The returned async finishes immediately with no change result,
        /// and it is used as the step that follows a folder move.
        /// </summary>
        public override FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>> Invoke(Microsoft.FSharp.Core.Unit _arg116)
        {
            // The default of FSharpOption is null, and F# treats null as None, so a folder move
            // never reports a path-too-long result through this path.
            FSharpOption<Misc.resultChangePathFileOrFolder> value = default(FSharpOption<Misc.resultChangePathFileOrFolder>);
            return AsyncPrimitives.MakeAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>(new ReturnChangeOption(value));
        }
        
        internal static readonly EmptyChangeOptionAsync EmptyChangeOptionProvider = new EmptyChangeOptionAsync();
    }
    
    /// <summary>
    /// Async body that runs computation, a unit-returning async, and then calls binder with unit.
    /// Whatever option the binder's async produces becomes the result of the whole chain.
    /// </summary>
    [Serializable]
    internal sealed class BindChangeOptionAsync : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>> binder;
        
        internal BindChangeOptionAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Misc.resultChangePathFileOrFolder>, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }
    
    /// <summary>
    /// Completes with the option it is given. Its body is the same as ReturnChangeOption; the
    /// constructor argument alone decides whether the result is Some or None.
    /// </summary>
    [Serializable]
    internal sealed class SomeRcpFileOption : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpOption<Misc.resultChangePathFileOrFolder> value;
        
        internal SomeRcpFileOption(FSharpOption<Misc.resultChangePathFileOrFolder> value)
        {
            this.value = value;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>> ctxt)
        {
            return AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>.Success(ctxt, this.value);
        }
    }
    
    /// <summary>
    /// Same body as SomeRcpFileOption. MapMoveResultToChange constructs it with null, which F#
    /// treats as None.
    /// </summary>
    [Serializable]
    internal sealed class NoneChangeOption : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpOption<Misc.resultChangePathFileOrFolder> value;
        
        internal NoneChangeOption(FSharpOption<Misc.resultChangePathFileOrFolder> value)
        {
            this.value = value;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>> ctxt)
        {
            return AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>.Success(ctxt, this.value);
        }
    }
    
    [Serializable]
    internal sealed class MapMoveResultToChange : FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>>
    {
        
        
        internal MapMoveResultToChange()
        {
        }
        
        /// <summary>
        /// Only _MvdErrorNewPathTooLong maps to Some RcpFile, and every other move result, success
        /// included, maps to None. For example, if a file is moved to a path the database rejects
        /// as too long, the result is Some RcpFile; an ordinary successful move gives None.
        /// </summary>
        public override FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>> Invoke(dbFunctionsWithTransactions.moveFileInDbResult changes)
        {
            Misc.resultChangePathFileOrFolder value;
            FSharpOption<Misc.resultChangePathFileOrFolder> value2;
            if ((changes is dbFunctionsWithTransactions.moveFileInDbResult._MvdErrorNewPathTooLong))
            {
                value = Misc.resultChangePathFileOrFolder.RcpFile;
                value2 = Microsoft.FSharp.Core.FSharpOption<Misc.resultChangePathFileOrFolder>.Some(value);
                return AsyncPrimitives.MakeAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>(new SomeRcpFileOption(value2));
            }
            value2 = null;
            return AsyncPrimitives.MakeAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>(new NoneChangeOption(value2));
        }
        
        internal static readonly MapMoveResultToChange MoveResultToChangeMapper = new MapMoveResultToChange();
    }
    
    /// <summary>
    /// Async body that runs the single-file database move and passes its moveFileInDbResult to
    /// binder, which MoveOrRenameInDbAsync sets to MapMoveResultToChange.
    /// </summary>
    [Serializable]
    internal sealed class BindMoveResultToChange : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation;
        
        public FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>> binder;
        
        internal BindMoveResultToChange(FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation, FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<FSharpOption<Misc.resultChangePathFileOrFolder>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<Misc.resultChangePathFileOrFolder>, dbFunctionsWithTransactions.moveFileInDbResult>(ctxt, this.computation, this.binder);
        }
    }
    
    /// <summary>
    /// Deferred database update for one (old, new) path pair. Nothing starts until Invoke is called
    /// with unit, and the async it returns still has to be run by the caller.
    /// </summary>
    [Serializable]
    internal sealed class MoveOrRenameInDbAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>>
    {
        
        public fileInDbFormat pathOld;
        
        public fileInDbFormat pathNew;
        
        internal MoveOrRenameInDbAsync(fileInDbFormat pathOld, fileInDbFormat pathNew)
        {
            this.pathOld = pathOld;
            this.pathNew = pathNew;
        }
        
        public override FSharpAsync<FSharpOption<Misc.resultChangePathFileOrFolder>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The kind passed to dbMoveSingleCtWithTags is MorMoved on every call made from this
            // class, whether the pair came from a move or a rename.
            dbFunctionsWithTransactions.movedOrRenamed morToDec = dbFunctionsWithTransactions.movedOrRenamed.MorMoved;
            // The branch is chosen from the new path's fiIsDir flag, not the old path's. A folder
            // is handed with its children to startTaskMoveFolderAndChildrenInDb, which takes plain
            // fiPath values instead of the fileInDbFormat records.
            if (this.pathNew.fiIsDir)
            {
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation = mainAfterRec.startTaskMoveFolderAndChildrenInDb(this.pathOld.fiPath, this.pathNew.fiPath);
                // The folder task returns unit, so EmptyChangeOptionProvider is bound after it to
                // give the same option-typed result as the file branch.
                return AsyncPrimitives.MakeAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>(new BindChangeOptionAsync(computation, EmptyChangeOptionAsync.EmptyChangeOptionProvider));
            }
            // A single file is moved together with its tags, with DoNotWakeUpThreads and a false
            // flag. The resulting moveFileInDbResult is then mapped to an option by
            // MapMoveResultToChange.
            FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation2 = MiscAfterDb.dbMoveSingleCtWithTags(morToDec, MiscAfterDb.wakeUpThreads.DoNotWakeUpThreads, this.pathOld, this.pathNew, false);
            return AsyncPrimitives.MakeAsync<FSharpOption<Misc.resultChangePathFileOrFolder>>(new BindMoveResultToChange(computation2, MapMoveResultToChange.MoveResultToChangeMapper));
        }
    }
    
    /// <summary>
    /// Turns a list of change results into at most one user-facing error popup.
    /// </summary>
    [Serializable]
    internal sealed class ReportPathTooLong : FSharpFunc<FSharpList<Misc.resultChangePathFileOrFolder>, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        
        
        internal ReportPathTooLong()
        {
        }
        
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(FSharpList<Misc.resultChangePathFileOrFolder> fileResultL)
        {
            // Only emptiness is tested: a list with one result or with many shows exactly one
            // popup, and the values in the list are not inspected. An empty list shows nothing.
            if (!fileResultL.IsEmpty)
            {
                popup.showPopupNoLists(sd(TaggerLibCSharp.Resource1.infoLong), sd(TaggerLibCSharp.Resource1.someFileHasNotBeenUpdatedPathTooLong), popupKind.PkNormal, Misc.popupColor.PopupColorError);
            }
            // Zero returns a unit async that has already finished, so the popup, when shown,
            // appears while Invoke runs and not when the async is awaited.
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        
        internal static readonly ReportPathTooLong PathTooLongReporter = new ReportPathTooLong();
    }
    
    /// <summary>
    /// Async body that runs a computation producing the list of change results and feeds that list
    /// to binder, which has the shape of ReportPathTooLong.
    /// </summary>
    [Serializable]
    internal sealed class BindResultListToUnit : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpAsync<FSharpList<Misc.resultChangePathFileOrFolder>> computation;
        
        public FSharpFunc<FSharpList<Misc.resultChangePathFileOrFolder>, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;
        
        internal BindResultListToUnit(FSharpAsync<FSharpList<Misc.resultChangePathFileOrFolder>> computation, FSharpFunc<FSharpList<Misc.resultChangePathFileOrFolder>, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, FSharpList<Misc.resultChangePathFileOrFolder>>(ctxt, this.computation, this.binder);
        }
    }
    
    [Serializable]
    internal sealed partial class RenamedPairsHandler : FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        
        
        internal RenamedPairsHandler()
        {
        }
        
        /// <summary>
        /// Shared single instance; the class has no fields, so one object is enough for every call.
        /// </summary>
        internal static readonly RenamedPairsHandler RenamedPairsHandlerInstance = new RenamedPairsHandler();
    }
    
    /// <summary>
    /// Async body that completes with false on every invocation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFalseAsync : FSharpFunc<AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        
        internal ReturnFalseAsync()
        {
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }
        
        internal static readonly ReturnFalseAsync FalseAsyncReturner = new ReturnFalseAsync();
    }
    
    /// <summary>
    /// Function of unit that returns an async completing with false. Every call reuses the one
    /// shared FalseAsyncReturner, so no new continuation object is allocated.
    /// </summary>
    [Serializable]
    internal sealed class FalseAsyncFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<bool>>
    {
        
        
        internal FalseAsyncFactory()
        {
        }
        
        public override FSharpAsync<bool> Invoke(Microsoft.FSharp.Core.Unit _arg119)
        {
            return AsyncPrimitives.MakeAsync<bool>(ReturnFalseAsync.FalseAsyncReturner);
        }
        
        internal static readonly FalseAsyncFactory FalseAsyncFactoryInstance = new FalseAsyncFactory();
    }
    
    /// <summary>
    /// Async body that runs a unit-returning computation and then calls binder with unit to get the
    /// bool result, for example FalseAsyncFactory when the step has nothing to report.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitToBool : FSharpFunc<AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<bool>> binder;
        
        internal BindUnitToBool(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }
    
    /// <summary>
    /// Async body that completes with true. IsPathTooLongCheck uses it for the path-too-long case.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTrueAsync : FSharpFunc<AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        
        internal ReturnTrueAsync()
        {
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, true);
        }
        
        internal static readonly ReturnTrueAsync TrueAsyncReturner = new ReturnTrueAsync();
    }
    
    /// <summary>
    /// Completes with false, the same as ReturnFalseAsync. IsPathTooLongCheck uses it for every
    /// move result that is not path-too-long.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFalseAsyncFallback : FSharpFunc<AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        
        internal ReturnFalseAsyncFallback()
        {
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }
        
        internal static readonly ReturnFalseAsyncFallback FalseAsyncFallbackReturner = new ReturnFalseAsyncFallback();
    }
    
    /// <summary>
    /// Bool counterpart of MapMoveResultToChange. It answers true only for _MvdErrorNewPathTooLong,
    /// so a successful move and any other error both give false.
    /// </summary>
    [Serializable]
    internal sealed class IsPathTooLongCheck : FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<bool>>
    {
        
        
        internal IsPathTooLongCheck()
        {
        }
        
        public override FSharpAsync<bool> Invoke(dbFunctionsWithTransactions.moveFileInDbResult changes)
        {
            if ((changes is dbFunctionsWithTransactions.moveFileInDbResult._MvdErrorNewPathTooLong))
            {
                return AsyncPrimitives.MakeAsync<bool>(ReturnTrueAsync.TrueAsyncReturner);
            }
            return AsyncPrimitives.MakeAsync<bool>(ReturnFalseAsyncFallback.FalseAsyncFallbackReturner);
        }
        
        internal static readonly IsPathTooLongCheck PathTooLongCheckInstance = new IsPathTooLongCheck();
    }
    
    /// <summary>
    /// Async body that runs the database move computation and passes its moveFileInDbResult to
    /// binder, which has the shape of IsPathTooLongCheck, giving a bool result for the whole chain.
    /// </summary>
    [Serializable]
    internal sealed class BindMoveResultToBool : FSharpFunc<AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
    {
        
        public FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation;
        
        public FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<bool>> binder;
        
        internal BindMoveResultToBool(FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> computation, FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, dbFunctionsWithTransactions.moveFileInDbResult>(ctxt, this.computation, this.binder);
        }
    }
}
