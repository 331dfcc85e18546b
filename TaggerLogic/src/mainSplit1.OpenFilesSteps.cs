/*
 * Builds F# async steps as function objects: one opens a file from a list and one shows a clicked
 * tabble in a file panel. OpenFilesAsync delays OpenFirstFileAsync, which takes only the head of
 * the list and runs a delayed OpenFileProcess inside TryWithAsync. Any exception from starting
 * that process goes through ExceptionToAsyncHandler to HandleWin32Exception.
 * SelectTabbleInPanelAsync first runs the computation from critSec for LockHolder.Instance, then
 * binds ShowTabbleInPanel. ShowShadowFilesDialog hands files that were not found to the
 * shadow-files dialog.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainSplit1
{
    /// <summary>
    /// Sequences two steps through AsyncPrimitives.Bind on the caller's activation: computation
    /// runs first, and its unit result is passed to binder to get the next async.
    /// </summary>
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }


    internal sealed class SelectTabbleInPanelAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.what_canvas_to_put_tabble_into CanvasTarget;
        public ISelectableTabble ist_cliccato;
        public wnd_file_panel FilePanel;
        [DebuggerNonUserCode]
        internal SelectTabbleInPanelAsync(Tabbles_decl.what_canvas_to_put_tabble_into wctpti, ISelectableTabble ist_cliccato, wnd_file_panel fp)
        {
            this.CanvasTarget = wctpti;
            this.ist_cliccato = ist_cliccato;
            this.FilePanel = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // ShowTabbleInPanel is bound after this computation, so it runs only once critSec's
            // async for LockHolder.Instance has completed.
            FSharpAsync<Unit> computation = Tabbles_decl.critSec<Unit>(LockHolder.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new ShowTabbleInPanel(CanvasTarget, ist_cliccato, FilePanel);
            // MakeAsync only wraps the step, so neither the critSec computation nor
            // ShowTabbleInPanel runs until the returned async is started.
            return AsyncPrimitives.MakeAsync(new AsyncBindStep(computation, binder));
        }

    }


    internal sealed class OpenFileProcess : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.fileInDbFormat file0;
        [DebuggerNonUserCode]
        internal OpenFileProcess(Tabbles_decl.fileInDbFormat file0)
        {
            this.file0 = file0;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The returned Process is not used; a path with no registered program or a missing
            // file makes Process.Start throw, which the enclosing TryWithAsync turns into
            // HandleWin32Exception.
            Process process = Process.Start(this.file0.fiPath);
            // Zero completes at once with unit, so the async finishes without waiting for the
            // started process to exit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAsync() { }
        public override FSharpAsync<Unit> Invoke(Unit a) { return Misc.noActionA(); }
        /// <summary>
        /// A single shared instance, since the function has no fields and returns Misc.noActionA()
        /// on every call.
        /// </summary>
        internal static readonly NoActionAsync Instance = new NoActionAsync();
    }

    internal sealed class ExceptionToAsyncHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToAsyncHandler() { }
        /// <summary>
        /// Always returns Some, so every exception goes to HandleWin32Exception, which shows a
        /// Win32Exception in a popup and rethrows any other.
        /// </summary>
        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) { return FSharpOption<FSharpAsync<Unit>>.Some(mainSplit1.HandleWin32Exception(x)); }
        internal static readonly ExceptionToAsyncHandler Instance = new ExceptionToAsyncHandler();
    }

    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerNonUserCode]
        internal TryWithAsync(FSharpAsync<Unit> computation) { this.computation = computation; }
        /// <summary>
        /// Exceptions raised while computation runs under ctxt are passed to
        /// ExceptionToAsyncHandler, and the async in its Some result runs in place of the failed
        /// computation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) { return AsyncPrimitives.TryWith(ctxt, this.computation, ExceptionToAsyncHandler.Instance); }
    }

    internal sealed class OpenFirstFileAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpList<Tabbles_decl.fileInDbFormat> filePaths;
        [DebuggerNonUserCode]
        internal OpenFirstFileAsync(FSharpList<Tabbles_decl.fileInDbFormat> filePaths) { this.filePaths = filePaths; }
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // An empty list makes Head throw here, outside the TryWith built below, so that
            // exception is not passed to HandleWin32Exception.
            Tabbles_decl.fileInDbFormat file0 = SeqModule.Head(filePaths);
            // Delay keeps Process.Start from running until TryWith runs the computation, so its
            // exceptions are raised inside the handler's scope rather than while this async is
            // being built.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OpenFileProcess(file0));
            return AsyncPrimitives.MakeAsync(new TryWithAsync(computation));
        }
    }

    internal sealed class OpenFilesAsync : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal OpenFilesAsync() { }
        /// <summary>
        /// Head and Process.Start both wait until the returned async is run; calling Invoke alone
        /// touches neither the list nor the file.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> filePaths) { return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new OpenFirstFileAsync(filePaths)); }
        internal static readonly OpenFilesAsync Instance = new OpenFilesAsync();
    }

    internal sealed class ShowShadowFilesDialog : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ShowShadowFilesDialog() { }
        /// <summary>
        /// The list of missing files is passed through unchanged, and the dialog's async is
        /// returned without being started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found) { return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found); }
        internal static readonly ShowShadowFilesDialog Instance = new ShowShadowFilesDialog();
    }
}
