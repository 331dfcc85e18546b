/*
 * Builds the F# async chain that starts tagging the files under a tagger folder. StartFileTagging
 * shows the progress window and walks the folder with MiscBeforeDb.iterCtsRecursively, handing two
 * collector callbacks a shared list. It then binds the walk result to TaggedFilesContinuation,
 * which awaits Tabbles_decl.disp and passes everything on to TagLoopState. The other FSharpFunc
 * classes are hand-built async steps: Bind wrappers run one computation and feed its result to a
 * binder, Return classes complete with a fixed value, and CriticalBoolAsync reads the global
 * cancel flag through Tabbles_decl.critSec. ApplyRulesToFileStep runs the rule applier for one
 * file, with popup options taken from the task's rules.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class MiscAfterDb
{
    internal sealed partial class TaggedFilesContinuation : FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Runs once the folder walk has finished. It first awaits Tabbles_decl.disp(), and
        /// only then hands the walk result and the collected files to TagLoopState, so
        /// nothing after the walk starts before the dispatch completes.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Misc.iterCtsResult iterCtsResult)
        {
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            // The step after dispatch captures the task, the removal callback, the folder, the
            // collected list and the walk result, so TagLoopState gets all of them together once
            // disp has finished.
            FSharpFunc<Unit, FSharpAsync<Unit>> afterDispatch = new TagLoopState(nextTask, removeTaskFromWnd, TaggerFolder, allFilesToTag, iterCtsResult);
            // MakeAsync wraps the bind, so returning this value only describes the work. The
            // dispatch and the step after it run when the caller starts or awaits the result.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync7(dispatch, afterDispatch));
        }
    }

    /// <summary>
    /// Async body that runs the folder walk and passes its iterCtsResult to the binder. It works
    /// like BindUnitAsync7, but for the walk's result type.
    /// </summary>
    internal sealed class BindIterResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Misc.iterCtsResult> computation;
        public FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>> binder;

        internal BindIterResultAsync(FSharpAsync<Misc.iterCtsResult> computation, FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // AsyncPrimitives.Bind runs computation within ctxt and continues with the async the
            // binder returns. The activation's continuations carry over to both stages.
            return AsyncPrimitives.Bind<Unit, Misc.iterCtsResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of folder tagging. Invoking it with unit builds the whole walk-then-continue
    /// async and returns it.
    /// </summary>
    internal sealed class StartFileTagging : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.task nextTask;
        public FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd;
        /// <summary>
        /// Used here only to build the two collectors.
        /// </summary>
        public Tabbles_decl.userData UserData;
        /// <summary>
        /// Its taFolder supplies the walk root. The same value also goes to both collectors and to
        /// the continuation.
        /// </summary>
        public Tabbles_decl.taskTagFolder TaggerFolder;

        internal StartFileTagging(Tabbles_decl.task nextTask, FSharpFunc<Tabbles_decl.task, FSharpAsync<Unit>> removeTaskFromWnd, Tabbles_decl.userData userData, Tabbles_decl.taskTagFolder taggerFolder)
        {
            this.nextTask = nextTask;
            this.removeTaskFromWnd = removeTaskFromWnd;
            this.UserData = userData;
            this.TaggerFolder = taggerFolder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Runs as soon as Invoke is called, before any of the returned async starts, so the
            // progress window shows even before the walk begins.
            Misc.wndCatProgress.posizionaEMostra();
            // A fresh list is made for each invocation. The same instance goes to both collectors
            // and to the continuation, so whatever the collectors add during the walk is what the
            // continuation receives.
            List<Tabbles_decl.fileInDbFormat> allFilesToTag = new List<Tabbles_decl.fileInDbFormat>();
            // Both callbacks take a string from the walk and receive the user data, the folder and
            // allFilesToTag.
            FSharpFunc<string, FSharpAsync<Unit>> collectNamedFile = new CollectNamedFileDelayed(UserData, TaggerFolder, allFilesToTag);
            FSharpFunc<string, FSharpAsync<Unit>> collectFileByNameAndExt = new CollectFileByNameAndExtDelayed(UserData, TaggerFolder, allFilesToTag);
            FSharpFunc<Unit, FSharpAsync<bool>> mustAbort = ForwardBoolAsync.Instance;
            // The walk starts from a one-element list: the tagger folder itself as a file entry
            // built from its path, machine name and organization, with true as the last
            // constructor argument.
            FSharpList<Tabbles_decl.ctInDbFormat> roots = FSharpList<Tabbles_decl.ctInDbFormat>.Cons(
                Tabbles_decl.ctInDbFormat.NewCtFile(new Tabbles_decl.fileInDbFormat(TaggerFolder.taFolder.fiPath, TaggerFolder.taFolder.fiMachineName, TaggerFolder.taFolder.fiOrganization, true)),
                FSharpList<Tabbles_decl.ctInDbFormat>.Empty);
            // mustAbort is handed to the walk as its abort check.
            FSharpAsync<Misc.iterCtsResult> iteration = MiscBeforeDb.iterCtsRecursively(roots, collectNamedFile, collectFileByNameAndExt, mustAbort);
            FSharpFunc<Misc.iterCtsResult, FSharpAsync<Unit>> continuation = new TaggedFilesContinuation(nextTask, removeTaskFromWnd, TaggerFolder, allFilesToTag);
            // The walk's iterCtsResult is bound to the continuation, so disp and TagLoopState
            // follow only after the walk completes.
            return AsyncPrimitives.MakeAsync<Unit>(new BindIterResultAsync(iteration, continuation));
        }
    }

    /// <summary>
    /// Unit-to-unit bind body that TaggedFilesContinuation uses to run disp before TagLoopState.
    /// </summary>
    internal sealed class BindUnitAsync7 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync7(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Returns the current value of the global Misc.gCancelCurrentTask. CriticalBoolAsync runs it
    /// through Tabbles_decl.critSec.
    /// </summary>
    internal sealed class CancelFlagReader2 : FSharpFunc<Unit, bool>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly CancelFlagReader2 Instance = new CancelFlagReader2();

        internal CancelFlagReader2()
        {
        }

        public override bool Invoke(Unit unitVar)
        {
            return Misc.gCancelCurrentTask;
        }
    }

    /// <summary>
    /// Async body that completes at once with the stored bool.
    /// </summary>
    internal sealed class ReturnBoolResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public bool Value;

        internal ReturnBoolResult(bool value)
        {
            this.Value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, Value);
        }
    }

    /// <summary>
    /// The bool return function: it wraps a value in an async that yields it unchanged.
    /// </summary>
    internal sealed class ReturnBoolAsync : FSharpFunc<bool, FSharpAsync<bool>>
    {
        internal static readonly ReturnBoolAsync ReturnBoolInstance = new ReturnBoolAsync();

        internal ReturnBoolAsync()
        {
        }

        public override FSharpAsync<bool> Invoke(bool value)
        {
            return AsyncPrimitives.MakeAsync<bool>(new ReturnBoolResult(value));
        }
    }

    /// <summary>
    /// Bind body for bool computations, used by CriticalBoolAsync to pass the read flag on to
    /// ReturnBoolAsync.
    /// </summary>
    internal sealed class BindBoolAsync3 : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<bool>> binder;

        internal BindBoolAsync3(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
        }
    }

    internal sealed class CriticalBoolAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal static readonly CriticalBoolAsync Instance = new CriticalBoolAsync();

        internal CriticalBoolAsync()
        {
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // The flag is read inside critSec, not directly.
            FSharpAsync<bool> readCancelFlag = Tabbles_decl.critSec<bool>(CancelFlagReader2.Instance);
            FSharpFunc<bool, FSharpAsync<bool>> returnFlag = ReturnBoolAsync.ReturnBoolInstance;
            // The result yields the flag exactly as read, for example true once gCancelCurrentTask
            // has been set.
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolAsync3(readCancelFlag, returnFlag));
        }
    }

    internal sealed class DelayedBoolAsync : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        internal static readonly DelayedBoolAsync Instance = new DelayedBoolAsync();

        internal DelayedBoolAsync()
        {
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            // Delay calls CriticalBoolAsync only when the delayed async starts. Each run therefore
            // reads the flag afresh instead of reusing a value read when the async was built.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(CriticalBoolAsync.Instance);
        }
    }

    internal sealed class ReturnUnitResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly ReturnUnitResult Instance = new ReturnUnitResult();

        internal ReturnUnitResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // null is the runtime value of F# unit.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Unit return function, used as the final step after the rules have been applied to a file.
    /// </summary>
    internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync2 ReturnUnitAsyncInstance = new ReturnUnitAsync2();

        internal ReturnUnitAsync2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitResult.Instance);
        }
    }

    /// <summary>
    /// Unit-to-unit bind body that ApplyRulesToFileStep uses to follow the rule application with a
    /// unit return.
    /// </summary>
    internal sealed class SequenceUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-file step: applies the task rules to FileEntry through the curried applier, with popup
    /// settings from TaskRules.
    /// </summary>
    internal sealed class ApplyRulesToFileStep<T> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried applier whose arguments come in this order: option, file, list item, show mode,
        /// bool, abort check, user data.
        /// </summary>
        public FSharpFunc<FSharpOption<T>, FSharpFunc<Tabbles_decl.fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup;
        public Tabbles_decl.userData uid;
        public Tabbles_decl.taskRules TaskRules;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        public Tabbles_decl.fileInDbFormat FileEntry;

        internal ApplyRulesToFileStep(FSharpFunc<FSharpOption<T>, FSharpFunc<Tabbles_decl.fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup, Tabbles_decl.userData uid, Tabbles_decl.taskRules taskRules, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, Tabbles_decl.fileInDbFormat fileEntry)
        {
            this.applyRulesToSingleFileAndShowPopup = applyRulesToSingleFileAndShowPopup;
            this.uid = uid;
            this.TaskRules = taskRules;
            this.mustAbort = mustAbort;
            this.FileEntry = fileEntry;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Misc.onlyShowAddedTags showMode;
            // The flag and the mode are opposites. Allowing popups that add no tabble gives
            // OnlyShowAddedTagsNo; otherwise only popups that added tags are shown.
            if (TaskRules.trAlsoShowPopupsWhichDoNotAddAnyTabble)
            {
                showMode = Misc.onlyShowAddedTags.OnlyShowAddedTagsNo;
            }
            else
            {
                showMode = Misc.onlyShowAddedTags.OnlyShowAddedTagsYes;
            }
            // The cast goes through object. If trTaskListItem holds another type, the cast throws
            // InvalidCastException.
            ucTaskListItem taskListItem = (ucTaskListItem)(object)TaskRules.trTaskListItem;
            // InvokeFast applies the curried function several arguments at a time. The inner call
            // passes null (None for the option), the file, the item, the mode and false. The outer
            // call adds mustAbort and uid, which yields the async.
            FSharpAsync<Unit> applyRules = FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, Tabbles_decl.userData>.InvokeFast(
                FSharpFunc<FSharpOption<T>, Tabbles_decl.fileInDbFormat>.InvokeFast(applyRulesToSingleFileAndShowPopup, null, FileEntry, taskListItem, showMode, false),
                mustAbort,
                uid);
            FSharpFunc<Unit, FSharpAsync<Unit>> returnUnit = ReturnUnitAsync2.ReturnUnitAsyncInstance;
            // The rules async runs first and a unit return follows, so the step completes with
            // unit after the rules finish.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitAsync3(applyRules, returnUnit));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit; it works just like ReturnUnitResult.
    /// </summary>
    internal sealed class EmptyUnitResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly EmptyUnitResult EmptyUnitResultInstance = new EmptyUnitResult();

        internal EmptyUnitResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Unit return function backed by EmptyUnitResult.
    /// </summary>
    internal sealed class EmptyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyUnitAsync EmptyUnitAsyncInstance = new EmptyUnitAsync();

        internal EmptyUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(EmptyUnitResult.EmptyUnitResultInstance);
        }
    }

    /// <summary>
    /// Another unit-to-unit bind body with the same behaviour as BindUnitAsync7 and
    /// SequenceUnitAsync3.
    /// </summary>
    internal sealed class SequenceUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal SequenceUnitStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class FolderRulesRun<b> : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Curried applier with the same shape as in ApplyRulesToFileStep, with b as the element
        /// type of the option.
        /// </summary>
        public FSharpFunc<FSharpOption<b>, FSharpFunc<Tabbles_decl.fileInDbFormat, FSharpFunc<ucTaskListItem, FSharpFunc<Misc.onlyShowAddedTags, FSharpFunc<bool, FSharpFunc<FSharpFunc<Unit, FSharpAsync<bool>>, FSharpFunc<Tabbles_decl.userData, FSharpAsync<Unit>>>>>>>> applyRulesToSingleFileAndShowPopup;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Kept as a separate field from uid, although both hold userData.
        /// </summary>
        public Tabbles_decl.userData UserDataState;
        public Tabbles_decl.taskRules TaskRulesState;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        public string FilePath;
    }
}
