/*
 * Supplies the closure objects that the F# async workflows in mainRec are built from: try/with
 * guards whose handlers turn exceptions into recovery workflows, bind steps that run one unit
 * workflow and then a continuation, and activations that complete at once with unit. The few
 * closures with concrete effects launch a process from a logical's command line, sort file records
 * by path ignoring case, join two strings with a double space, and pair a command with its file
 * list. For a command, CommandFilesFactory delays CommandFilesAsync, which delays CommandWithFiles
 * and wraps it in CommandGuardedAsync, so a failure reaches HandleMissingProgramError together
 * with that command. Stateless closures are shared through static Instance fields, while the
 * others capture their inputs in public fields when they are built.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

public static partial class mainRec
{
    internal sealed partial class DefaultErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        /// <summary>
        /// Single shared handler instance; every GuardedAsync passes this same object to TryWith.
        /// </summary>
        internal static readonly DefaultErrorHandler Instance = new DefaultErrorHandler();
    }

    /// <summary>
    /// Activation that runs the captured workflow inside an F# try/with guarded by
    /// DefaultErrorHandler: if the workflow throws, the handler's result decides the outcome, where
    /// Some(recovery) runs that workflow in its place and None lets the exception continue to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class GuardedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal GuardedAsync(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, DefaultErrorHandler.Instance);
        }
    }

    /// <summary>
    /// Continuation that launches a process from the captured logical's lgCommandLine and then
    /// returns an already completed workflow. It does not wait for the process to exit, so the
    /// workflow finishes as soon as Process.Start returns. An exception from Process.Start leaves
    /// Invoke directly rather than travelling through the returned workflow.
    /// </summary>
    [Serializable]
    internal sealed class StartProcessAction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.logicalGeneric Logical;

        [DebuggerNonUserCode]
        internal StartProcessAction(Tabbles_decl.logicalGeneric logical)
        {
            this.Logical = logical;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Process process = Process.Start(Logical.lgCommandLine);
            // Zero yields a workflow that completes with unit and does nothing, so the launch is
            // the only effect of this step.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and yields Misc.noActionA(); one shared instance
    /// serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class NoActionAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal NoActionAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return Misc.noActionA();
        }

        internal static readonly NoActionAsync Instance = new NoActionAsync();
    }

    /// <summary>
    /// Handler that catches every exception: it always returns Some, so the workflow from
    /// HandleWin32ErrorPopupAlt replaces the failing one and no exception escapes a
    /// GuardedAsyncWithHandler.
    /// </summary>
    [Serializable]
    internal sealed class ErrorToAsyncOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        [DebuggerNonUserCode]
        internal ErrorToAsyncOption()
        {
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(mainRec.HandleWin32ErrorPopupAlt(x));
        }

        internal static readonly ErrorToAsyncOption Instance = new ErrorToAsyncOption();
    }

    /// <summary>
    /// Same shape as GuardedAsync, but guarded by ErrorToAsyncOption, so any failure of the
    /// captured workflow ends in the workflow from HandleWin32ErrorPopupAlt.
    /// </summary>
    [Serializable]
    internal sealed class GuardedAsyncWithHandler : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal GuardedAsyncWithHandler(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ErrorToAsyncOption.Instance);
        }
    }

    /// <summary>
    /// Activation that completes at once with the unit result; at runtime unit is passed as null.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitActivation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReturnUnitActivation3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReturnUnitActivation3 Instance = new ReturnUnitActivation3();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns a fresh workflow built on
    /// ReturnUnitActivation3, which is an async that does nothing and succeeds.
    /// </summary>
    [Serializable]
    internal sealed class EmptyUnitAsync5 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal EmptyUnitAsync5()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg436)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitActivation3.Instance);
        }

        internal static readonly EmptyUnitAsync5 Instance = new EmptyUnitAsync5();
    }

    /// <summary>
    /// Activation for a let!/do! step: it runs computation, then hands the unit result to binder
    /// and continues with the workflow binder returns. A failure in computation skips binder and
    /// propagates to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Orders file records by fiPath with case ignored, under the current culture's string
    /// comparison. For example, "C:\Docs\b.txt" against "c:\docs\B.TXT" gives 0, and "a" against
    /// "B" gives a negative value.
    /// </summary>
    [Serializable]
    internal sealed class CompareFilesByPath : OptimizedClosures.FSharpFunc<Tabbles_decl.fileInDbFormat, Tabbles_decl.fileInDbFormat, int>
    {
        [DebuggerNonUserCode]
        internal CompareFilesByPath()
        {
        }

        public override int Invoke(Tabbles_decl.fileInDbFormat f1, Tabbles_decl.fileInDbFormat f2)
        {
            // The third argument true selects the case-insensitive comparison.
            return string.Compare(f1.fiPath, f2.fiPath, true);
        }

        internal static readonly CompareFilesByPath Instance = new CompareFilesByPath();
    }

    /// <summary>
    /// Deferred sort that captures a list and, when invoked with unit, returns a new list ordered
    /// by CompareFilesByPath. ListModule.SortWith is stable, so records whose paths differ only in
    /// case keep their captured order. The captured list itself is left unchanged.
    /// </summary>
    [Serializable]
    internal sealed class SortFilesByPath : FSharpFunc<Unit, FSharpList<Tabbles_decl.fileInDbFormat>>
    {
        /// <summary>
        /// List captured at construction; it is sorted only when Invoke runs.
        /// </summary>
        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        [DebuggerNonUserCode]
        internal SortFilesByPath(FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            this.files = files;
        }

        public override FSharpList<Tabbles_decl.fileInDbFormat> Invoke(Unit unitVar0)
        {
            return ListModule.SortWith<Tabbles_decl.fileInDbFormat>(CompareFilesByPath.Instance, files);
        }
    }

    /// <summary>
    /// Joins two strings with two spaces between them, so ("x", "y") gives "x  y". C# concatenation
    /// treats a null side as empty, so (null, "y") gives "  y".
    /// </summary>
    [Serializable]
    internal sealed class JoinWithDoubleSpace : OptimizedClosures.FSharpFunc<string, string, string>
    {
        [DebuggerNonUserCode]
        internal JoinWithDoubleSpace()
        {
        }

        public override string Invoke(string a, string b)
        {
            return a + "  " + b;
        }

        internal static readonly JoinWithDoubleSpace Instance = new JoinWithDoubleSpace();
    }

    [Serializable]
    internal sealed partial class CommandWithFiles : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Command for this workflow body, paired with the file list below; CommandFilesAsync
        /// builds a new instance with both each time it is invoked.
        /// </summary>
        public Misc.command cmd;

        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        [DebuggerNonUserCode]
        internal CommandWithFiles(Misc.command cmd, FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            this.cmd = cmd;
            this.files = files;
        }
    }

    /// <summary>
    /// Handler that always returns Some, routing any exception to HandleMissingProgramError
    /// together with the captured command, so the recovery workflow receives the command that was
    /// being run.
    /// </summary>
    [Serializable]
    internal sealed class CommandErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        public Misc.command cmd;

        [DebuggerNonUserCode]
        internal CommandErrorHandler(Misc.command cmd)
        {
            this.cmd = cmd;
        }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(mainRec.HandleMissingProgramError(cmd, x));
        }
    }

    /// <summary>
    /// Activation that guards a workflow with a new CommandErrorHandler for cmd on each run. No
    /// exception from the guarded workflow gets past it, because that handler never returns None.
    /// </summary>
    [Serializable]
    internal sealed class CommandGuardedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Misc.command cmd;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal CommandGuardedAsync(Misc.command cmd, FSharpAsync<Unit> computation)
        {
            this.cmd = cmd;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new CommandErrorHandler(cmd));
        }
    }

    /// <summary>
    /// Continuation that builds the guarded command workflow. CommandWithFiles is wrapped in Delay
    /// so its body runs only when the workflow starts. That also places any exception from the body
    /// inside the try/with of CommandGuardedAsync rather than at construction.
    /// </summary>
    [Serializable]
    internal sealed class CommandFilesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Misc.command cmd;

        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        [DebuggerNonUserCode]
        internal CommandFilesAsync(Misc.command cmd, FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            this.cmd = cmd;
            this.files = files;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CommandWithFiles(cmd, files));
            return AsyncPrimitives.MakeAsync<Unit>(new CommandGuardedAsync(cmd, computation));
        }
    }

    /// <summary>
    /// Start of the command chain: given a file list, it returns a delayed workflow that, once
    /// started, runs CommandFilesAsync with the captured cmd and files.
    /// </summary>
    [Serializable]
    internal sealed class CommandFilesFactory : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        public Misc.command cmd;

        public FSharpList<Tabbles_decl.fileInDbFormat> files;

        [DebuggerNonUserCode]
        internal CommandFilesFactory(Misc.command cmd, FSharpList<Tabbles_decl.fileInDbFormat> files)
        {
            this.cmd = cmd;
            this.files = files;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> filesW)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CommandFilesAsync(cmd, files));
        }
    }

    /// <summary>
    /// Continuation over the files that were not found: it returns the workflow from
    /// MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles for that list.
    /// </summary>
    [Serializable]
    internal sealed class ShowShadowFilesDialog2 : FSharpFunc<FSharpList<Tabbles_decl.fileInDbFormat>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ShowShadowFilesDialog2()
        {
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<Tabbles_decl.fileInDbFormat> files_not_found)
        {
            return MiscAfterDb2.showDialogWhichDisplaysAndSolvesShadowFiles(files_not_found);
        }

        internal static readonly ShowShadowFilesDialog2 Instance = new ShowShadowFilesDialog2();
    }

    /// <summary>
    /// Behaves the same as ReturnUnitActivation3, completing immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal SuccessUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly SuccessUnitActivation Instance = new SuccessUnitActivation();
    }

    /// <summary>
    /// Returns a new do-nothing workflow built on SuccessUnitActivation on each call; the
    /// activation itself is shared.
    /// </summary>
    [Serializable]
    internal sealed class SuccessUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal SuccessUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg438)
        {
            return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitActivation.Instance);
        }

        internal static readonly SuccessUnitAsync Instance = new SuccessUnitAsync();
    }

    /// <summary>
    /// Identical in behaviour to BindAsync2: it runs computation, then continues with binder's
    /// workflow.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync9 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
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

    /// <summary>
    /// Another immediate-unit activation that behaves as ReturnUnitActivation3.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitActivation2()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly CompletedUnitActivation2 Instance = new CompletedUnitActivation2();
    }

    /// <summary>
    /// Do-nothing workflow factory built on CompletedUnitActivation2.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal CompletedUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg439)
        {
            return AsyncPrimitives.MakeAsync<Unit>(CompletedUnitActivation2.Instance);
        }

        internal static readonly CompletedUnitAsync Instance = new CompletedUnitAsync();
    }

    /// <summary>
    /// Bind step like BindAsync2; binder is called only after computation succeeds, so the two
    /// steps never overlap.
    /// </summary>
    [Serializable]
    internal sealed class ChainUnitAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ChainUnitAsync2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Immediate-unit activation, the same as ReturnUnitActivation3.
    /// </summary>
    [Serializable]
    internal sealed class ReadyUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal ReadyUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly ReadyUnitActivation Instance = new ReadyUnitActivation();
    }

    /// <summary>
    /// Do-nothing workflow factory built on ReadyUnitActivation.
    /// </summary>
    [Serializable]
    internal sealed class ReadyUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal ReadyUnitAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg440)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReadyUnitActivation.Instance);
        }

        internal static readonly ReadyUnitAsync Instance = new ReadyUnitAsync();
    }

    /// <summary>
    /// Bind step with the same behaviour as BindAsync2.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync5 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SequenceUnitAsync5(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Immediate-unit activation, the same as ReturnUnitActivation3, shared through Instance.
    /// </summary>
    [Serializable]
    internal sealed class FinishedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal FinishedUnitActivation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly FinishedUnitActivation Instance = new FinishedUnitActivation();
    }
}
