/*
 * Builds, as hand-written FSharpFunc closures, the F# async computations that move a file or
 * folder record in the database and that drain the global queues of files awaiting rules and of
 * folder categorization tasks. A move flows MovePairAsync → MoveAndNotifyAsync →
 * MoveFileOrFolderInDb, and the bool that comes out is passed to ShowPathTooLongPopup, which shows
 * an error popup when it is true. Queued rule files go through ApplyRulesToTupleAsync, and folder
 * tasks go through ProcessFolderTaskAsync, which hands shared singleton closures to the folder
 * categorization routine. Small activation classes finish an async with false or unit and are
 * reused as continuations or as the abort check. Moves are wrapped in Delay, so the database work
 * is built only when the async is started.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
        /// <summary>
        /// Body of the delayed move: takes a different route for a folder than for a single file,
        /// and in both cases ends in an async bool that MoveAndNotifyAsync hands to the
        /// path-too-long popup.
        /// </summary>
        [Serializable]
        internal sealed class MoveFileOrFolderInDb : FSharpFunc<Unit, FSharpAsync<bool>>
        {
                /// <summary>
                /// Database form of the item before the move; only its fiPath is read on the folder
                /// route, but the whole record goes to the single-file move.
                /// </summary>
                public fileInDbFormat pathOld;
                public fileInDbFormat pathNew;
                /// <summary>
                /// Moved-or-renamed flag; it is read only on the single-file route, and
                /// MoveAndNotifyAsync always passes MorRenamed.
                /// </summary>
                public dbFunctionsWithTransactions.movedOrRenamed mor;
                internal MoveFileOrFolderInDb(fileInDbFormat pathOld, fileInDbFormat pathNew, dbFunctionsWithTransactions.movedOrRenamed mor)
                {
                        this.pathOld = pathOld;
                        this.pathNew = pathNew;
                        this.mor = mor;
                }

                public override FSharpAsync<bool> Invoke(Unit unitVar)
                {
                        // The new record's fiIsDir decides the route. A folder is moved together
                        // with its children by path alone, so the mor flag and the tags step are
                        // not used there.
                        if (pathNew.fiIsDir)
                        {
                                FSharpAsync<Unit> moveFolder = mainAfterRec.startTaskMoveFolderAndChildrenInDb(pathOld.fiPath, pathNew.fiPath);
                                // The folder move yields unit, so it is bound to this shared
                                // continuation to get the bool the caller's type requires.
                                FSharpFunc<Unit, FSharpAsync<bool>> returnFalse = Tabbles_logic.FalseAsyncFactory.FalseAsyncFactoryInstance;
                                return AsyncPrimitives.MakeAsync<bool>(new Tabbles_logic.BindUnitToBool(moveFolder, returnFalse));
                        }
                        // Moves one item with its tags. DoNotWakeUpThreads and the trailing false
                        // are fixed for every call made from here.
                        FSharpAsync<dbFunctionsWithTransactions.moveFileInDbResult> moveFile = MiscAfterDb.dbMoveSingleCtWithTags(mor, MiscAfterDb.wakeUpThreads.DoNotWakeUpThreads, pathOld, pathNew, false);
                        // Turns the move result into the bool that ShowPathTooLongPopup tests.
                        FSharpFunc<dbFunctionsWithTransactions.moveFileInDbResult, FSharpAsync<bool>> checkPathTooLong = Tabbles_logic.IsPathTooLongCheck.PathTooLongCheckInstance;
                        return AsyncPrimitives.MakeAsync<bool>(new Tabbles_logic.BindMoveResultToBool(moveFile, checkPathTooLong));
                }
        }
        /// <summary>
        /// Continuation that takes the move's bool. True shows an error-coloured popup saying some
        /// file was not updated because its path is too long; false shows nothing. In both cases it
        /// then finishes with an empty unit async.
        /// </summary>
        [Serializable]
        internal sealed class ShowPathTooLongPopup : FSharpFunc<bool, FSharpAsync<Unit>>
        {
                internal ShowPathTooLongPopup() { }

                public override FSharpAsync<Unit> Invoke(bool fileNotUpdated)
                {
                        if (fileNotUpdated)
                        {
                                // Both texts come from resources and go through sd before display.
                                // PkNormal and PopupColorError set how the popup looks.
                                popup.showPopupNoLists(Tabbles_decl.sd(TaggerLibCSharp.Resource1.infoLong), Tabbles_decl.sd(TaggerLibCSharp.Resource1.someFileHasNotBeenUpdatedPathTooLong), popupKind.PkNormal, Misc.popupColor.PopupColorError);
                        }
                        // Zero from the default async builder is a computation that completes at
                        // once with unit, so the caller's bind always has something to run.
                        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                /// <summary>
                /// Shared instance; it holds no state, so one copy serves every move.
                /// </summary>
                internal static readonly ShowPathTooLongPopup LongPathPopupHandler = new Tabbles_logic.ShowPathTooLongPopup();
        }
        /// <summary>
        /// Activation body for Bind: runs the bool computation, then passes its result to binder,
        /// and the unit that binder's async produces becomes the final result.
        /// </summary>
        [Serializable]
        internal sealed class BindBoolContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
                public FSharpAsync<bool> computation;
                public FSharpFunc<bool, FSharpAsync<Unit>> binder;
                internal BindBoolContinuation(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
                {
                        this.computation = computation;
                        this.binder = binder;
                }

                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
        }
        /// <summary>
        /// Joins the move and the notification for one old/new pair. It is created inside a Delay,
        /// so nothing is moved until the returned async runs.
        /// </summary>
        [Serializable]
        internal sealed class MoveAndNotifyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
                public fileInDbFormat pathOld;
                public fileInDbFormat pathNew;
                internal MoveAndNotifyAsync(fileInDbFormat pathOld, fileInDbFormat pathNew)
                {
                        this.pathOld = pathOld;
                        this.pathNew = pathNew;
                }

                public override FSharpAsync<Unit> Invoke(Unit unitVar)
                {
                        // Every move built here is recorded as a rename, whatever changed between
                        // the two paths.
                        dbFunctionsWithTransactions.movedOrRenamed mor = dbFunctionsWithTransactions.movedOrRenamed.MorRenamed;
                        // Delay postpones calling MoveFileOrFolderInDb.Invoke, and so the
                        // folder-move start or single-file move it triggers, until this async is
                        // run.
                        FSharpAsync<bool> move = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new Tabbles_logic.MoveFileOrFolderInDb(pathOld, pathNew, mor));
                        FSharpFunc<bool, FSharpAsync<Unit>> notify = Tabbles_logic.ShowPathTooLongPopup.LongPathPopupHandler;
                        return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindBoolContinuation(move, notify));
                }
        }
        /// <summary>
        /// Takes an (old, new) tuple, as when a list of pairs is mapped, and returns a delayed
        /// move-and-notify async for it.
        /// </summary>
        [Serializable]
        internal sealed class MovePairAsync : FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<Unit>>
        {
                internal MovePairAsync() { }

                public override FSharpAsync<Unit> Invoke(Tuple<fileInDbFormat, fileInDbFormat> tupledArg)
                {
                        fileInDbFormat pathOld = tupledArg.Item1;
                        fileInDbFormat pathNew = tupledArg.Item2;
                        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new Tabbles_logic.MoveAndNotifyAsync(pathOld, pathNew));
                }
                /// <summary>
                /// Stateless singleton, reused for every pair.
                /// </summary>
                internal static readonly MovePairAsync MovePairHandler = new Tabbles_logic.MovePairAsync();
        }
        /// <summary>
        /// Takes the whole pending rule-file queue and leaves it empty, so each call returns only
        /// the entries added since the previous call, or an empty list if there were none. Each
        /// entry is (file, flag, time), as ApplyRulesToTupleAsync unpacks them.
        /// </summary>
        [Serializable]
        internal sealed class TakePendingRuleFiles : FSharpFunc<Unit, FSharpList<Tuple<fileInDbFormat, bool, DateTime>>>
        {
                internal TakePendingRuleFiles() { }

                public override FSharpList<Tuple<fileInDbFormat, bool, DateTime>> Invoke(Unit unitVar0) {
                    FSharpList<Tuple<fileInDbFormat, bool, DateTime>> xs = Misc.gFilesToApplyRulesTo;
                    // Clearing the global after reading it means the same files are not handed out
                    // again on the next call.
                    Misc.gFilesToApplyRulesTo = FSharpList<Tuple<fileInDbFormat, bool, DateTime>>.Empty;
                    return xs;
                }
                internal static readonly TakePendingRuleFiles TakeRuleFilesHandler = new Tabbles_logic.TakePendingRuleFiles();
        }
        /// <summary>
        /// Activation that completes its async at once with false.
        /// </summary>
        [Serializable]
        internal sealed class FalseResultActivation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<bool>, Microsoft.FSharp.Control.AsyncReturn>
        {
                internal FalseResultActivation() { }
        
                public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<bool> ctxt) => Microsoft.FSharp.Control.AsyncActivation<bool>.Success(ctxt, false);
                internal static readonly FalseResultActivation FalseResultActivationHandler = new Tabbles_logic.FalseResultActivation();
        }
        /// <summary>
        /// Wraps FalseResultActivation as an FSharpAsync&lt;bool&gt;.
        /// </summary>
        [Serializable]
        internal sealed class FalseResultAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<bool>>
        {
                internal FalseResultAsync() { }
                    
                    public override Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(Unit unitVar) => Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<bool>(Tabbles_logic.FalseResultActivation.FalseResultActivationHandler);
                internal static readonly FalseResultAsync FalseResultComputation = new Tabbles_logic.FalseResultAsync();
        }
        /// <summary>
        /// Unit-to-async function that yields a delayed false. It is passed as the mustAbort
        /// callback, so every check made through it answers false.
        /// </summary>
        [Serializable]
        internal sealed class DelayedFalseAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<bool>>
        {
                internal DelayedFalseAsync() { }
                    
                    public override Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(Unit unitVar0) => Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(Tabbles_logic.FalseResultAsync.FalseResultComputation);
                internal static readonly DelayedFalseAsync DelayedFalseHandler = new Tabbles_logic.DelayedFalseAsync();
        }
        /// <summary>
        /// Completes a unit async at once. F# represents the unit value as null, which is why null
        /// is passed to Success.
        /// </summary>
        [Serializable]
        internal sealed class CompletedUnitActivation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
                internal CompletedUnitActivation() { }
                
                public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) => 
                    Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
                internal static readonly CompletedUnitActivation UnitResultActivation = new Tabbles_logic.CompletedUnitActivation();
        }
        /// <summary>
        /// Continuation that ignores its unit argument and returns the completed unit async above.
        /// It is used after rule application so the bind has a step to finish on.
        /// </summary>
        [Serializable]
        internal sealed class UnitCompletionAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
                internal UnitCompletionAsync() {
                }
                
                public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg125) =>
                    Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(Tabbles_logic.CompletedUnitActivation.UnitResultActivation);
                internal static readonly UnitCompletionAsync UnitCompletionHandler = new UnitCompletionAsync();
        }
        /// <summary>
        /// Activation body for Bind on two unit computations: runs computation, then binder's
        /// async.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitContinuation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
        {
                public
                        FSharpAsync<Unit> computation;
                public
                        FSharpFunc<Unit, FSharpAsync<Unit>> binder;
                internal BindUnitContinuation(Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Unit>> binder)
                {
                        this.computation = computation;
                        this.binder = binder;
                }

                public
                        override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
                {
                        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
                }
        }
        /// <summary>
        /// Applies rules to one queued entry. The closure captures uid so that each entry, mapped
        /// one by one, is processed for the same user.
        /// </summary>
        [Serializable]
        internal sealed class ApplyRulesToTupleAsync :
                 FSharpFunc<Tuple<fileInDbFormat, bool, DateTime>, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> 
        {
                public
                        userData uid;
                internal ApplyRulesToTupleAsync(userData uid)
                {
                        this.uid = uid;
                }

                public
                        override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Tuple<fileInDbFormat, bool, DateTime> _arg124)
                {
                        // The tuple's middle bool goes into the suppressPopups position of
                        // applyRulesToSingleFileAndShowPopup, as ApplyRulesClosure's call shows
                        // for the same parameter order.
                        bool item = _arg124.Item2;
                        fileInDbFormat fi = _arg124.Item1;
                        DateTime footnoteAdded = _arg124.Item3;
                        // This abort check always yields false, so applying rules to an entry is
                        // never cut short through it.
                        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<bool>> mustAbort = Tabbles_logic.DelayedFalseAsync.DelayedFalseHandler;
                        
                        // The DateTime is wrapped in Some and passed as dateCreated. No task-list
                        // item is attached (null), and only-show-added-tags is set to No.
                        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> movedOrRenamedFileContinue = mainRec.applyRulesToSingleFileAndShowPopup(new FSharpOption<DateTime>(footnoteAdded), fi, null, Misc.onlyShowAddedTags.OnlyShowAddedTagsNo, item, mustAbort, uid);
                        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> continuation = Tabbles_logic.UnitCompletionAsync.UnitCompletionHandler;
                        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new Tabbles_logic.BindUnitContinuation(movedOrRenamedFileContinue, continuation));
                }
        }
        /// <summary>
        /// Same take-and-clear pattern as TakePendingRuleFiles, but for the global folder
        /// categorization task list.
        /// </summary>
        [Serializable]
        internal sealed class TakePendingFolderTasks : FSharpFunc<Unit, FSharpList<Tabbles_decl.task>>
        {
                internal TakePendingFolderTasks() { }
                
                public override FSharpList<Tabbles_decl.task> Invoke(Unit unitVar0) {
                    FSharpList<Tabbles_decl.task> xs = Misc.gFolderCategorizationTasks;
                    Misc.gFolderCategorizationTasks = FSharpList<Tabbles_decl.task>.Empty;
                    return xs;
                }
                internal static readonly TakePendingFolderTasks TakeFolderTasksHandler = new Tabbles_logic.TakePendingFolderTasks();
        }
        /// <summary>
        /// Callback given to the folder categorization routine. When invoked it rebuilds the file
        /// panels and side trees, updating the cache first.
        /// </summary>
        [Serializable]
        internal sealed class RebuildFilePanelsAsync : FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
        {
                internal RebuildFilePanelsAsync() { }
                
                public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Unit unitVar) =>
                    mainRec.rebuildAllFilePanelsAndSideTrees_updateCacheBefore();
                internal static readonly RebuildFilePanelsAsync RebuildPanelsHandler = new Tabbles_logic.RebuildFilePanelsAsync();
        }
        /// <summary>
        /// Callback given to the folder categorization routine that removes a finished task from
        /// the task window.
        /// </summary>
        [Serializable]
        internal sealed class RemoveTaskAsync : FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>>
        {
                internal RemoveTaskAsync() { }

                public override FSharpAsync<Unit> Invoke(Tabbles_decl.task taskToRemove) => mainSplit1.removeTaskFromWnd(taskToRemove);
                internal static readonly RemoveTaskAsync RemoveTaskHandler = new Tabbles_logic.RemoveTaskAsync();
        }
        /// <summary>
        /// Optimized five-argument F# function. It takes the first five rule-application arguments
        /// and returns a function still waiting for mustAbort and then uid. The folder
        /// categorization routine can therefore fix the file details first and supply the abort
        /// check and user afterwards.
        /// </summary>
        [Serializable]
        internal sealed class ApplyRulesFunc : OptimizedClosures.FSharpFunc<FSharpOption<DateTime>, fileInDbFormat, TaggerLibCSharp.ucTaskListItem, Misc.onlyShowAddedTags, bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>>>
        {
                internal ApplyRulesFunc() { }

                /// <summary>
                /// Does no work itself; it only captures the five arguments in an
                /// ApplyRulesClosure.
                /// </summary>
                public override FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<userData, FSharpAsync<Unit>>> Invoke(FSharpOption<DateTime> dateCreated, fileInDbFormat fi, TaggerLibCSharp.ucTaskListItem task_list_item, Misc.onlyShowAddedTags osa, bool suppressPopups) =>
                    new Tabbles_logic.ApplyRulesClosure(this, dateCreated, fi, task_list_item, osa, suppressPopups);
                internal static readonly ApplyRulesFunc ApplyRulesFactory = new Tabbles_logic.ApplyRulesFunc();
        }
        /// <summary>
        /// Second stage of ApplyRulesFunc. It holds the five captured arguments until mustAbort and
        /// uid arrive, then forwards all seven, in order, to applyRulesToSingleFileAndShowPopup.
        /// </summary>
        [Serializable]
        internal sealed class ApplyRulesClosure : OptimizedClosures.FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, userData, FSharpAsync<Unit>>
        {
                public ApplyRulesFunc Factory;
                public FSharpOption<DateTime> dateCreated;
                public fileInDbFormat fi;
                public TaggerLibCSharp.ucTaskListItem task_list_item;
                public Misc.onlyShowAddedTags osa;
                /// <summary>
                /// Captured as given; true or false is passed through unchanged.
                /// </summary>
                public bool suppressPopups;
                internal ApplyRulesClosure(ApplyRulesFunc factory, FSharpOption<DateTime> dateCreated, fileInDbFormat fi, TaggerLibCSharp.ucTaskListItem task_list_item, Misc.onlyShowAddedTags osa, bool suppressPopups)
                {
                        this.Factory = factory;
                        this.dateCreated = dateCreated;
                        this.fi = fi;
                        this.task_list_item = task_list_item;
                        this.osa = osa;
                        this.suppressPopups = suppressPopups;
                }

                public override FSharpAsync<Unit> Invoke(FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, userData uid) =>
                    mainRec.applyRulesToSingleFileAndShowPopup(dateCreated, fi, task_list_item, osa, suppressPopups, mustAbort, uid);
        }
        /// <summary>
        /// Same completed-unit activation as CompletedUnitActivation, kept as its own singleton for
        /// the folder-task path.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
                internal UnitSuccessActivation() { }

                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);
                internal static readonly UnitSuccessActivation UnitSuccessHandler = new Tabbles_logic.UnitSuccessActivation();
        }
        /// <summary>
        /// Ignores its argument and returns the completed unit async from UnitSuccessActivation.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
                internal UnitSuccessAsync() { }

                public override FSharpAsync<Unit> Invoke(Unit _arg128) => AsyncPrimitives.MakeAsync<Unit>(Tabbles_logic.UnitSuccessActivation.UnitSuccessHandler);
                internal static readonly UnitSuccessAsync UnitSuccessAsyncHandler = new Tabbles_logic.UnitSuccessAsync();
        }
        /// <summary>
        /// Unit-then-unit bind activation used by ProcessFolderTaskAsync.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitSequence2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
                public FSharpAsync<Unit> computation;
                public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
                internal BindUnitSequence2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
                {
                        this.computation = computation;
                        this.binder = binder;
                }

                public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
        /// <summary>
        /// Builds the async for one folder categorization task, for the user captured in uid.
        /// </summary>
        [Serializable]
        internal sealed class ProcessFolderTaskAsync : FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>>
        {
                public userData uid;
                internal ProcessFolderTaskAsync(userData uid)
                {
                        this.uid = uid;
                }

                public override FSharpAsync<Unit> Invoke(Tabbles_decl.task ta)
                {
                        // The generic arguments fix the priority type as DispatcherPriority and
                        // the date type as DateTime. The priority passed is Background. The
                        // rebuild, remove-task and apply-rules singletons are the callbacks the
                        // routine receives.
                        FSharpAsync<Unit> process = MiscAfterDb.processFolderCategorizationTask<System.Windows.Threading.DispatcherPriority, DateTime>(Tabbles_logic.RebuildFilePanelsAsync.RebuildPanelsHandler, System.Windows.Threading.DispatcherPriority.Background, ta, Tabbles_logic.RemoveTaskAsync.RemoveTaskHandler, Tabbles_logic.ApplyRulesFunc.ApplyRulesFactory, uid);
                        // Binding to a completed unit async means the task's own result is
                        // followed by a clean unit finish.
                        FSharpFunc<Unit, FSharpAsync<Unit>> continuation = Tabbles_logic.UnitSuccessAsync.UnitSuccessAsyncHandler;
                        return AsyncPrimitives.MakeAsync<Unit>(new Tabbles_logic.BindUnitSequence2(process, continuation));
                }
        }
        [Serializable]
        internal sealed partial class HideProgressWindowAction : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
                internal HideProgressWindowAction() { }
        }
}
