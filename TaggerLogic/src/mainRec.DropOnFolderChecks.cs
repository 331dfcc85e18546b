/*
 * Holds the F# function objects behind the async workflows for items dropped onto tabbles, plus a
 * few predicates and mappers over tabbles, items and files. PasteWorkflowState sends a drop on a
 * single folder tabble to DropCtsIntoFolderAsync and sends a drop on tag tabbles to the tagging
 * routine. PasteFilesWorkflow first runs PendingDestCheck, which tests each item with
 * RootEqualsDestCheck and folds the results with AllTrueAsync. Its bool result then goes to
 * PasteFilesContinuation, which calls pasteFilesToDir with that bool negated. The Bind and TryWith
 * wrappers chain these steps, and TryWithUnitAsync sends every exception to HandlePathErrorAsync.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class mainRec
{
    /// <summary>
    /// Predicate over tabbles that returns whatever Misc.folderTabbleIsParentOfTabble gives for the
    /// stored folder and the tabble passed in.
    /// </summary>
    [Serializable]
    internal sealed class ParentFolderFilter2 : FSharpFunc<phTabble, bool>
    {
        /// <summary>
        /// Folder passed as the first argument to folderTabbleIsParentOfTabble on every call, so
        /// one instance tests many tabbles against the same folder.
        /// </summary>
        public logicalFolderShortcut parentFolder;
        
        [DebuggerNonUserCode]
        internal ParentFolderFilter2(logicalFolderShortcut parentFolder)
        {
            this.parentFolder = parentFolder;
        }

        public override bool Invoke(phTabble tabble)
        {
            return Misc.folderTabbleIsParentOfTabble(parentFolder, tabble);
        }
    }

    /// <summary>
    /// Predicate that keeps only items that are neither files nor CtGen items, so a CtUrl item
    /// gives true.
    /// </summary>
    [Serializable]
    internal sealed class ExcludeFileAndGenFilter : FSharpFunc<ctInDbFormat, bool>
    {
        [DebuggerNonUserCode]
        internal ExcludeFileAndGenFilter()
        {
        }

        public override bool Invoke(ctInDbFormat ct)
        {
            ctInDbFormat item = ct;
            // Both type tests must fail for true, so a CtFile or a CtGen item gives false.
            if (!(item is ctInDbFormat.CtFile) && !(item is ctInDbFormat.CtGen))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The class holds no state, so this one shared instance serves every caller.
        /// </summary>
        internal static readonly ExcludeFileAndGenFilter ExcludeFileAndGenFilterInstance = new ExcludeFileAndGenFilter();
    }

    /// <summary>
    /// Predicate that keeps only items that are neither files nor URLs, so a CtGen item gives true.
    /// </summary>
    [Serializable]
    internal sealed class ExcludeFileAndUrlFilter : FSharpFunc<ctInDbFormat, bool>
    {
        [DebuggerNonUserCode]
        internal ExcludeFileAndUrlFilter()
        {
        }

        public override bool Invoke(ctInDbFormat ct)
        {
            ctInDbFormat item = ct;
            // Both type tests must fail for true, so a CtFile or a CtUrl item gives false.
            if (!(item is ctInDbFormat.CtFile) && !(item is ctInDbFormat.CtUrl))
            {
                return true;
            }
            return false;
        }

        internal static readonly ExcludeFileAndUrlFilter ExcludeFileAndUrlFilterInstance = new ExcludeFileAndUrlFilter();
    }

    /// <summary>
    /// Factory for an async that does nothing. NullAsyncUnitB, C, D, E, F and G all return
    /// Misc.noActionA() and differ only in type name.
    /// </summary>
    [Serializable]
    internal sealed class NullAsyncUnitE : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitE()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        /// <summary>
        /// Stateless, so one shared instance is enough.
        /// </summary>
        internal static readonly NullAsyncUnitE NullAsyncUnitEInstance = new NullAsyncUnitE();
    }

    [Serializable]
    internal sealed class NullAsyncUnitD : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitD()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NullAsyncUnitD NullAsyncUnitDInstance = new NullAsyncUnitD();
    }

    /// <summary>
    /// Maps an item to Some of its file record when it is a file, and to None for URL and CtGen
    /// items, which suits it for List.choose-style filtering.
    /// </summary>
    [Serializable]
    internal sealed class ToFileOption : FSharpFunc<ctInDbFormat, FSharpOption<fileInDbFormat>>
    {
        [DebuggerNonUserCode]
        internal ToFileOption()
        {
        }

        public override FSharpOption<fileInDbFormat> Invoke(ctInDbFormat ct)
        {
            ctInDbFormat item = ct;
            // Anything that is neither CtUrl nor CtGen is treated as CtFile and cast to it
            // directly.
            if (!(item is ctInDbFormat.CtUrl) && !(item is ctInDbFormat.CtGen))
            {
                ctInDbFormat.CtFile fileCt = (ctInDbFormat.CtFile) ct;
                return FSharpOption<fileInDbFormat>.Some(fileCt.Item);
            }
            // A null FSharpOption is how F# represents None.
            return null;
        }

        internal static readonly ToFileOption ToFileOptionInstance = new ToFileOption();
    }

    /// <summary>
    /// Predicate that keeps files whose parent directory differs from the destination folder's
    /// path, so files already in that folder are left out.
    /// </summary>
    [Serializable]
    internal sealed class NotInDestDirFilter : FSharpFunc<fileInDbFormat, bool>
    {
        public logicalFolderShortcut destDir;
        
        [DebuggerNonUserCode]
        internal NotInDestDirFilter(logicalFolderShortcut destDir)
        {
            this.destDir = destDir;
        }

        public override bool Invoke(fileInDbFormat path)
        {
            FSharpOption<string> parentDirMaybe = Tabbles_decl.GetDirectoryNameSafe(path.fiPath);
            // A path with no parent directory counts as not eligible and gives false.
            if (!FSharpOption<string>.get_IsSome(parentDirMaybe))
            {
                return false;
            }
            FSharpOption<string> parentDir = parentDirMaybe;
            // Ordinal, case-sensitive comparison: for "C:\a\b.txt" the parent "C:\a" against
            // lfPath "C:\a" gives false, while lfPath "c:\a" gives true.
            return !string.Equals(parentDir.Value, destDir.lfPath);
        }
    }

    [Serializable]
    internal sealed class NullAsyncUnitC : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitC()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NullAsyncUnitC NullAsyncUnitCInstance = new NullAsyncUnitC();
    }

    /// <summary>
    /// Async body that completes at once with false. RootEqualsDestCheck uses it for an item that
    /// is not a file.
    /// </summary>
    [Serializable]
    internal sealed class FalseAsyncContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal FalseAsyncContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly FalseAsyncContinuation FalseAsyncContinuationInstance = new FalseAsyncContinuation();
    }

    /// <summary>
    /// Same as FalseAsyncContinuation. RootEqualsDestCheck uses this one when a file path has no
    /// root.
    /// </summary>
    [Serializable]
    internal sealed class FalseAsyncContinuationB : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal FalseAsyncContinuationB()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, false);
        }

        internal static readonly FalseAsyncContinuationB FalseAsyncContinuationBInstance = new FalseAsyncContinuationB();
    }

    /// <summary>
    /// Async body that completes at once with the bool captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class BoolAsyncContinuation : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool value;
        
        [DebuggerNonUserCode]
        internal BoolAsyncContinuation(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Per-item async check of whether a file's path root equals destRoot. It is false for
    /// non-files and for paths without a root.
    /// </summary>
    [Serializable]
    internal sealed class RootEqualsDestCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public string destRoot;
        
        public ctInDbFormat ct;
        
        [DebuggerNonUserCode]
        internal RootEqualsDestCheck(string destRoot, ctInDbFormat ct)
        {
            this.destRoot = destRoot;
            this.ct = ct;
        }

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            ctInDbFormat item = ct;
            // The condition is true for every item that is not a CtFile; the CtGen test adds
            // nothing to the !(CtFile) test.
            if ((item is ctInDbFormat.CtGen) || !(item is ctInDbFormat.CtFile))
            {
                // The item is reported through fail2 with its code. If that call returns, the
                // check yields false, so any non-file in a drop forces PendingDestCheck to false.
                Tabbles_decl.fail2<Unit>("vfi9fde");
                return AsyncPrimitives.MakeAsync<bool>(FalseAsyncContinuation.FalseAsyncContinuationInstance);
            }
            ctInDbFormat.CtFile fileCt = (ctInDbFormat.CtFile) ct;
            fileInDbFormat file = fileCt.Item;
            string filePath = file.fiPath;
            // Path root lookup for the file. None means the path has no root, and that case is
            // answered with false.
            FSharpOption<string> rootMaybe = Misc.getPathRootMaybe2(filePath);
            if (FSharpOption<string>.get_IsNone(rootMaybe))
            {
                return AsyncPrimitives.MakeAsync<bool>(FalseAsyncContinuationB.FalseAsyncContinuationBInstance);
            }
            FSharpOption<string> someRoot = rootMaybe;
            string root = someRoot.Value;
            // This is an ordinal, case-sensitive match of the root against destRoot, the root of
            // the destination that PendingDestCheck passes. With root "C:\", a destRoot of "C:\"
            // gives true, while "c:\" gives false.
            bool sameRoot = string.Equals(root, destRoot);
            return AsyncPrimitives.MakeAsync<bool>(new BoolAsyncContinuation(sameRoot));
        }
    }

    /// <summary>
    /// Identity on bool, used as the ForAll predicate so that AllTrueAsync asks whether every
    /// element of a bool list is true.
    /// </summary>
    [Serializable]
    internal sealed class IdentityBoolFunc : FSharpFunc<bool, bool>
    {
        [DebuggerNonUserCode]
        internal IdentityBoolFunc()
        {
        }

        public override bool Invoke(bool b)
        {
            return b;
        }

        internal static readonly IdentityBoolFunc IdentityBoolFuncInstance = new IdentityBoolFunc();
    }

    /// <summary>
    /// Async body that completes at once with the captured bool. AllTrueAsync and the
    /// rootless-destination path of PendingDestCheck build it.
    /// </summary>
    [Serializable]
    internal sealed class BoolAsyncResult : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool value;
        
        [DebuggerNonUserCode]
        internal BoolAsyncResult(bool value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncActivation<bool>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Folds the list of per-item results into a single bool inside the async pipeline.
    /// </summary>
    [Serializable]
    internal sealed class AllTrueAsync : FSharpFunc<FSharpList<bool>, FSharpAsync<bool>>
    {
        [DebuggerNonUserCode]
        internal AllTrueAsync()
        {
        }

        public override FSharpAsync<bool> Invoke(FSharpList<bool> boolList)
        {
            // ForAll returns true on an empty list, and one false element makes the result false:
            // [true, false] gives false.
            bool allTrue = ListModule.ForAll<bool>(IdentityBoolFunc.IdentityBoolFuncInstance, boolList);
            return AsyncPrimitives.MakeAsync<bool>(new BoolAsyncResult(allTrue));
        }

        internal static readonly AllTrueAsync AllTrueAsyncInstance = new AllTrueAsync();
    }

    /// <summary>
    /// Runs the list-producing computation and passes its result list to the binder, which for
    /// PendingDestCheck is AllTrueAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindBoolListAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<bool>> computation;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<bool>, FSharpAsync<bool>> binder;
        
        [DebuggerNonUserCode]
        internal BindBoolListAsync(FSharpAsync<FSharpList<bool>> computation, FSharpFunc<FSharpList<bool>, FSharpAsync<bool>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt)
        {
            return AsyncPrimitives.Bind<bool, FSharpList<bool>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Decides, per drop, whether the items share the destination's path root. PasteFilesWorkflow
    /// delays it and passes its result on as the move flag.
    /// </summary>
    [Serializable]
    internal sealed class PendingDestCheck : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public FSharpList<ctInDbFormat> cts;
        
        /// <summary>
        /// Full path of the destination folder. Only its root is used, through getPathRootMaybe2.
        /// </summary>
        public string destDirFullPath;
        
        [DebuggerNonUserCode]
        internal PendingDestCheck(FSharpList<ctInDbFormat> cts, string destDirFullPath)
        {
            this.cts = cts;
            this.destDirFullPath = destDirFullPath;
        }

        /// <summary>
        /// True when every item sits on the drive of the destination, so the items are moved rather
        /// than copied.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            FSharpOption<string> destRoot = Misc.getPathRootMaybe2(destDirFullPath);
            // A null option is None: with no destination root, nothing can match, so the answer is
            // false and no item is checked.
            if (destRoot == null)
            {
                return AsyncPrimitives.MakeAsync<bool>(new BoolAsyncResult(false));
            }
            // One delayed RootEqualsDestCheck per item, all against the same root string, so no
            // item's check runs until execTasks starts the list.
            FSharpList<FSharpAsync<bool>> checks = ListModule.Map(FSharpFunc<ctInDbFormat, FSharpAsync<bool>>.FromConverter(ct => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RootEqualsDestCheck(destRoot.Value, ct))), cts);
            // execTasks runs the checks and yields their bools, and AllTrueAsync then reduces
            // them. Example: two files on "C:\" with destination root "C:\" give [true, true],
            // hence true.
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolListAsync(Misc.execTasks(checks), AllTrueAsync.AllTrueAsyncInstance));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit, which is null in this representation.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitSuccessContinuation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitSuccessContinuation2 UnitSuccessContinuationInstance = new UnitSuccessContinuation2();
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a finished unit async.
    /// PasteFilesContinuation chains it after the paste.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory11 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory11()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessContinuation2.UnitSuccessContinuationInstance);
        }

        internal static readonly UnitAsyncFactory11 UnitAsyncFactoryInstance = new UnitAsyncFactory11();
    }

    /// <summary>
    /// Runs the unit computation and then the unit binder, so the binder starts only after the
    /// computation has finished.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync15 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal BindUnitAsync15(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Second step of PasteFilesWorkflow. It receives the bool from PendingDestCheck and performs
    /// the paste of the given files into destDir.
    /// </summary>
    [Serializable]
    internal sealed class PasteFilesContinuation : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public userData uid;
        
        public logicalFolderShortcut destDir;
        
        public FSharpList<fileInDbFormat> filesCheNonSonoGiaInQuellaDir;
        
        [DebuggerNonUserCode]
        internal PasteFilesContinuation(userData uid, logicalFolderShortcut destDir, FSharpList<fileInDbFormat> filesCheNonSonoGiaInQuellaDir)
        {
            this.uid = uid;
            this.destDir = destDir;
            this.filesCheNonSonoGiaInQuellaDir = filesCheNonSonoGiaInQuellaDir;
        }

        public override FSharpAsync<Unit> Invoke(bool move)
        {
            // The destination folder is wrapped as a file record from its path, machine name and
            // the user's organization, with the final flag set to true.
            fileInDbFormat destFolder = new fileInDbFormat(destDir.lfPath, destDir.lfMachineName, uid.udOrganization, true);
            // The third argument is the negation of the check result, so a same-root drop passes
            // false and a cross-root drop or any non-file item passes true.
            FSharpAsync<Unit> paste = mainSplit2b.pasteFilesToDir(filesCheNonSonoGiaInQuellaDir, destFolder, !move);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = UnitAsyncFactory11.UnitAsyncFactoryInstance;
            // Binding to UnitAsyncFactory11 makes this workflow finish only after
            // pasteFilesToDir's async has completed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync15(paste, continuation));
        }
    }

    /// <summary>
    /// Runs the bool computation and feeds its result to the binder, which is how
    /// PasteFilesWorkflow joins PendingDestCheck to PasteFilesContinuation.
    /// </summary>
    [Serializable]
    internal sealed class BindBoolAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;
        
        [DebuggerNonUserCode]
        internal BindBoolAsync3(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the two-step paste: check the roots of all dropped items, then paste the chosen files
    /// with a flag derived from that check.
    /// </summary>
    [Serializable]
    internal sealed class PasteFilesWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts;
        
        public userData uid;
        
        public logicalFolderShortcut destDir;
        
        /// <summary>
        /// Files to be pasted, kept apart from cts; only these reach pasteFilesToDir, while the
        /// root check looks at every item in cts.
        /// </summary>
        public FSharpList<fileInDbFormat> filesCheNonSonoGiaInQuellaDir;
        
        [DebuggerNonUserCode]
        internal PasteFilesWorkflow(FSharpList<ctInDbFormat> cts, userData uid, logicalFolderShortcut destDir, FSharpList<fileInDbFormat> filesCheNonSonoGiaInQuellaDir)
        {
            this.cts = cts;
            this.uid = uid;
            this.destDir = destDir;
            this.filesCheNonSonoGiaInQuellaDir = filesCheNonSonoGiaInQuellaDir;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string destDirPath = destDir.lfPath;
            // Delay means the root check runs only when the returned async is started, not when
            // the workflow object is built.
            FSharpAsync<bool> checkDest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new PendingDestCheck(cts, destDirPath));
            FSharpFunc<bool, FSharpAsync<Unit>> continuation = new PasteFilesContinuation(uid, destDir, filesCheNonSonoGiaInQuellaDir);
            return AsyncPrimitives.MakeAsync<Unit>(new BindBoolAsync3(checkDest, continuation));
        }
    }

    [Serializable]
    internal sealed class NullAsyncUnitG : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitG()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NullAsyncUnitG NullAsyncUnitGInstance = new NullAsyncUnitG();
    }

    [Serializable]
    internal sealed class NullAsyncUnitB : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitB()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NullAsyncUnitB NullAsyncUnitBInstance = new NullAsyncUnitB();
    }

    /// <summary>
    /// Exception filter for TryWith. It returns Some for every exception, so every failure is
    /// replaced by HandlePathErrorAsync and none is rethrown.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOptionalHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToOptionalHandler()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(mainRec.HandlePathErrorAsync(x));
        }

        internal static readonly ExceptionToOptionalHandler ExceptionToOptionalHandlerInstance = new ExceptionToOptionalHandler();
    }

    /// <summary>
    /// Runs the captured computation under TryWith with ExceptionToOptionalHandler, so an exception
    /// from it continues as HandlePathErrorAsync instead.
    /// </summary>
    [Serializable]
    internal sealed class TryWithUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        
        [DebuggerNonUserCode]
        internal TryWithUnitAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOptionalHandler.ExceptionToOptionalHandlerInstance);
        }
    }

    [Serializable]
    internal sealed class NullAsyncUnitF : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NullAsyncUnitF()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NullAsyncUnitF NullAsyncUnitFInstance = new NullAsyncUnitF();
    }

    /// <summary>
    /// Entry workflow for items dropped on tabbles. It holds the items, the tabbles and the user,
    /// and chooses between a folder drop and tagging.
    /// </summary>
    [Serializable]
    internal sealed class PasteWorkflowState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<ctInDbFormat> cts;
        
        public FSharpList<phTabble> aks;
        
        public userData uid;
        
        [DebuggerNonUserCode]
        internal PasteWorkflowState(FSharpList<ctInDbFormat> cts, FSharpList<phTabble> aks, userData uid)
        {
            this.cts = cts;
            this.aks = aks;
            this.uid = uid;
        }

        /// <summary>
        /// Items dropped on tabbles (or tabbles on items): on a single folder tabble they are moved
        /// into the folder; otherwise they are tagged with the tags among the tabbles.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // TailOrNull is null only for the empty list, so a non-null tail whose own tail is
            // null means exactly one tabble. [folder F] goes to F, while [folder F, tag T] or [tag
            // T] falls through.
            if (aks.TailOrNull != null && aks.TailOrNull.TailOrNull == null
                && aks.HeadOrDefault is phTabble.PhysicalSetCase pts && pts.Item is physicalTabbleSet.PtsFolder folder)
            {
                // The final null argument is passed as an F# option and so means None.
                return mainRec.DropCtsIntoFolderAsync(cts, uid, folder.Item, null);
            }
            // Folder tabbles are dropped here: for [folder F, tag T, tag U] the list becomes [T,
            // U].
            FSharpList<phTag> tags = ListModule.Choose(FSharpFunc<phTabble, FSharpOption<phTag>>.FromConverter(ak =>
                ak is phTabble.PhysicalSetCase s && s.Item is physicalTabbleSet.PtsTag t ? FSharpOption<phTag>.Some(t.Item) : null), aks);
            if (tags.IsEmpty)
            {
                // Nothing to tag, for example with no tabbles or only folders beyond the
                // single-folder case, so the result is an async that does nothing.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The routine is read through callRef and applied in curried order: user, then items,
            // then tags.
            return MiscBeforeDb.callRef(mainRec.gTagCtsMaybeRecursiveAndCreateRulesAndPopup).Invoke(uid).Invoke(cts).Invoke(tags);
        }
    }

    [Serializable]
    internal sealed partial class TabbleEqualityPredicate : FSharpFunc<phTabble, bool>
    {
        /// <summary>
        /// Tabble captured by this predicate object.
        /// </summary>
        public phTabble tabble;
    }
}
