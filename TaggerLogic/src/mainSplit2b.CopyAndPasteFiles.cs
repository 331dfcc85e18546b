/*
 * Pasting files into a folder runs as a chain of F# async closures. PasteFilesToDirBody passes the
 * source list to mainSplit1.wrapper_file_inesistenti, handing it one continuation for the files
 * found and one that opens the shadow-files dialog. The found-files branch then goes through
 * CopyFilesBody, CopyFilesWrapperAsync, StartCopyFilesAsync and CopyFilesAsync down to
 * CopyFilesState. Each wrapper carries the same three captured values: source list, destination
 * folder and copy flag. StartCopyFilesAsync starts the copy on its own and completes at once, so
 * the paste chain never waits for the copy to finish. CreateActiveTabbleFunc turns folder paths
 * into active tabbles, and only the last path can carry a mouse position.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit2b
{
    /// <summary>
    /// Async step that completes straight away with the unit result. It never runs further work.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Unit is passed as null, which is how F# represents the single unit value at runtime.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// One shared instance is enough because the step holds no state.
        /// </summary>
        internal static readonly CompletedUnitStep Instance = new CompletedUnitStep();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async which only completes, built
    /// from CompletedUnitStep.
    /// </summary>
    [Serializable]
    internal sealed class DelayedUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DelayedUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitStep.Instance);
        }

        internal static readonly DelayedUnitAsync Instance = new DelayedUnitAsync();
    }

    /// <summary>
    /// Async step that runs computation and then feeds its unit result to binder, like a let!
    /// followed by more work.
    /// </summary>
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
            // AsyncPrimitives.Bind runs binder only after computation succeeds. A failure or
            // cancellation in computation skips binder and flows to ctxt.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CopyFilesState : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captured arguments of the innermost copy body. CopyFilesAsync hands this closure to
        /// Delay, so nothing runs until the async is started.
        /// </summary>
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        /// <summary>
        /// Passed down unchanged from PasteFilesToDirBody through every wrapper in the chain.
        /// </summary>
        public bool copy;

        [DebuggerNonUserCode]
        internal CopyFilesState(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }
    }

    /// <summary>
    /// Handler that ignores its argument and returns the async from Misc.noActionA.
    /// </summary>
    [Serializable]
    internal sealed class DiskDetachedPopupHandler : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal DiskDetachedPopupHandler()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit a)
        {
            return Misc.noActionA();
        }

        internal static readonly DiskDetachedPopupHandler Instance = new DiskDetachedPopupHandler();
    }

    /// <summary>
    /// Exception filter for the inner copy. It returns Some for every exception, so each one counts
    /// as handled and is replaced by the async from HandleFileSystemException.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToSomeAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToSomeAsync()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleFileSystemException(x));
        }

        internal static readonly ExceptionToSomeAsync Instance = new ExceptionToSomeAsync();
    }

    /// <summary>
    /// Wraps computation in try/with, using ExceptionToSomeAsync as the handler.
    /// </summary>
    [Serializable]
    internal sealed class TryWithCopyAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithCopyAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Because the filter never returns None, no exception from computation is rethrown
            // here. The result is whatever HandleFileSystemException's async produces.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToSomeAsync.Instance);
        }
    }

    /// <summary>
    /// Layer that puts the delayed CopyFilesState body inside the file-system exception handler.
    /// </summary>
    [Serializable]
    internal sealed class CopyFilesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        public bool copy;

        [DebuggerNonUserCode]
        internal CopyFilesAsync(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay keeps CopyFilesState from running until the async built on the next line is
            // executed.
            var body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CopyFilesState(filesSrc, dir_dest, copy));
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithCopyAsync(body));
        }
    }

    /// <summary>
    /// Layer that launches the guarded copy as a separate async and returns without waiting for it.
    /// </summary>
    [Serializable]
    internal sealed class StartCopyFilesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        public bool copy;

        [DebuggerNonUserCode]
        internal StartCopyFilesAsync(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The body is CopyFilesAsync, so its file-system handler runs first. Whatever still
            // escapes reaches catchAsyncExcAndShowCrashExceptCanceled.
            var body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CopyFilesAsync(filesSrc, dir_dest, copy));
            // Passing null as the cancellation token makes F# use its default token. The started
            // copy is not linked to the caller's cancellation.
            FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(body), null);
            // Zero completes right away, so the enclosing chain carries on while the copy may
            // still be running.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Exception filter for the launch layer. Like ExceptionToSomeAsync it always returns Some,
    /// here with the async from IgnoreMissingFileOrComError.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToNoneAsync : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToNoneAsync()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(IgnoreMissingFileOrComError(x));
        }

        internal static readonly ExceptionToNoneAsync Instance = new ExceptionToNoneAsync();
    }

    /// <summary>
    /// Wraps computation in try/with, using ExceptionToNoneAsync as the handler.
    /// </summary>
    [Serializable]
    internal sealed class TryWithCopyAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithCopyAsyncStep(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // This covers only the work before StartCopyFilesAsync returns. Errors inside the
            // started copy never reach this handler.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToNoneAsync.Instance);
        }
    }

    /// <summary>
    /// Layer that puts the delayed StartCopyFilesAsync inside the IgnoreMissingFileOrComError
    /// handler.
    /// </summary>
    [Serializable]
    internal sealed class CopyFilesWrapperAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        public bool copy;

        [DebuggerNonUserCode]
        internal CopyFilesWrapperAsync(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            var body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartCopyFilesAsync(filesSrc, dir_dest, copy));
            return AsyncPrimitives.MakeAsync<Unit>(new TryWithCopyAsyncStep(body));
        }
    }

    /// <summary>
    /// Continuation that wrapper_file_inesistenti calls with a list of files.
    /// </summary>
    [Serializable]
    internal sealed class CopyFilesBody : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        public bool copy;

        [DebuggerNonUserCode]
        internal CopyFilesBody(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }

        /// <summary>
        /// The filesFp argument is not used. The copy runs on the captured filesSrc, not on the
        /// list this call receives.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> filesFp)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CopyFilesWrapperAsync(filesSrc, dir_dest, copy));
        }
    }

    /// <summary>
    /// Continuation that hands the files_not_found list to
    /// MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles.
    /// </summary>
    [Serializable]
    internal sealed class ShowShadowFilesDialogFunc : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ShowShadowFilesDialogFunc()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
        {
            return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
        }

        internal static readonly ShowShadowFilesDialogFunc Instance = new ShowShadowFilesDialogFunc();
    }

    /// <summary>
    /// Same step as CompletedUnitStep: it completes at once with unit and is shared as one
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitStep2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitStep2 Instance = new CompletedUnitStep2();
    }

    /// <summary>
    /// Same continuation as DelayedUnitAsync, built from CompletedUnitStep2. It is used as the
    /// final step of PasteFilesToDirBody.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncStep2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitStep2.Instance);
        }

        internal static readonly UnitAsyncStep2 Instance = new UnitAsyncStep2();
    }

    /// <summary>
    /// Same bind step as BindUnitAsync2: it runs computation, then binder.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsyncStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry closure for pasting filesSrc into dir_dest. It builds the whole async chain.
    /// </summary>
    [Serializable]
    internal sealed class PasteFilesToDirBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filesSrc;

        public Tabbles_decl.fileInDbFormat dir_dest;

        public bool copy;

        [DebuggerNonUserCode]
        internal PasteFilesToDirBody(FSharpList<Tabbles_decl.fileInDbFormat> filesSrc, Tabbles_decl.fileInDbFormat dir_dest, bool copy)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.copy = copy;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // This continuation receives the files that exist. ShowShadowFilesDialogFunc, passed
            // next, receives the ones that were not found.
            FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>> onExistingFiles = new CopyFilesBody(filesSrc, dir_dest, copy);
            // The first argument is passed as null.
            var checkedCopy = mainSplit1.wrapper_file_inesistenti(null, filesSrc, onExistingFiles, ShowShadowFilesDialogFunc.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> thenDone = UnitAsyncStep2.Instance;
            // Binding to UnitAsyncStep2 makes the result a plain unit async. It completes once
            // checkedCopy does, which is before the started copy finishes.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsyncStep(checkedCopy, thenDone));
        }
    }

    /// <summary>
    /// Two-argument closure called with a path's index in pathsFull and the path itself. It builds
    /// one active folder tabble for that path, and the tabble reuses the shared TabbleData.
    /// </summary>
    [Serializable]
    internal sealed class CreateActiveTabbleFunc : OptimizedClosures.FSharpFunc<int, string, Tabbles_decl.activeTabbleAndData>
    {
        /// <summary>
        /// A null value here is F# None, meaning no mouse position was supplied.
        /// </summary>
        public FSharpOption<Point> mousePosFp;

        public Tabbles_decl.userData uid;

        public FSharpList<string> pathsFull;

        public Tabbles_decl.initTabbleElementData TabbleData;

        [DebuggerNonUserCode]
        internal CreateActiveTabbleFunc(FSharpOption<Point> mousePosFp, Tabbles_decl.userData uid, FSharpList<string> pathsFull, Tabbles_decl.initTabbleElementData tabbleData)
        {
            this.mousePosFp = mousePosFp;
            this.uid = uid;
            this.pathsFull = pathsFull;
            TabbleData = tabbleData;
        }

        public override Tabbles_decl.activeTabbleAndData Invoke(int i, string paFull)
        {
            // A null path goes to Tabbles_decl.fail2 with a fixed message before any tabble is
            // built.
            if (string.Equals(paFull, null))
            {
                Tabbles_decl.fail2<Unit>("paFull = null odjicdk");
            }

            // The folder shortcut holds the current machine name, the full path, the user's udUid,
            // and the full path a second time.
            var tabble = Tabbles_decl.phTabble.NewPts(
                Tabbles_decl.physicalTabbleSet.NewPtsFolder(
                    new Tabbles_decl.logicalFolderShortcut(Environment.MachineName, paFull, uid.udUid, paFull)));

            // Every index but the last gets Htwa_from_atb. With three paths, indices 0 and 1 take
            // this branch and index 2 falls through. pathsFull.Length walks the F# list again on
            // every call.
            if (i != pathsFull.Length - 1)
            {
                return new Tabbles_decl.activeTabbleAndData(
                    new Tabbles_decl.active_tabble(tabble, Tabbles_decl.TabOrigin.Htwa_from_atb), TabbleData);
            }

            // For the last path with no position, the origin is ground floor with Htwagf_none.
            if (mousePosFp == null)
            {
                return new Tabbles_decl.activeTabbleAndData(
                    new Tabbles_decl.active_tabble(tabble,
                        Tabbles_decl.TabOrigin.NewHtwa_from_ground_floor(Tabbles_decl.htwagf.Htwagf_none)),
                    TabbleData);
            }

            // For the last path with a position, the origin is file panel, pairing this tabble
            // with the point.
            var mousePos = mousePosFp.Value;
            return new Tabbles_decl.activeTabbleAndData(
                new Tabbles_decl.active_tabble(tabble,
                    Tabbles_decl.TabOrigin.NewHtwa_from_file_panel(
                        Tabbles_decl.htwagf.NewHtwagf_some(new Tuple<Tabbles_decl.phTabble, Point>(tabble, mousePos)))),
                TabbleData);
        }
    }

    /// <summary>
    /// Another copy of the unit completion step, shared as one instance.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitStep3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitStep3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitStep3 Instance = new CompletedUnitStep3();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns an async completed by
    /// CompletedUnitStep3.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncStep22 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncStep22()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitStep3.Instance);
        }

        internal static readonly UnitAsyncStep22 Instance = new UnitAsyncStep22();
    }

    /// <summary>
    /// Bind step that runs computation and then binder, in the same way as BindUnitAsync2.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsyncStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsyncStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed partial class FilePanelToggleAsync : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        /// <summary>
        /// File panel window captured for the closure's bool-driven body.
        /// </summary>
        public wnd_file_panel FilePanel;

        /// <summary>
        /// User data captured alongside the panel. Both values are set once, in the constructor.
        /// </summary>
        public Tabbles_decl.userData uid;

        [DebuggerNonUserCode]
        internal FilePanelToggleAsync(wnd_file_panel filePanel, Tabbles_decl.userData uid)
        {
            FilePanel = filePanel;
            this.uid = uid;
        }
    }
}
