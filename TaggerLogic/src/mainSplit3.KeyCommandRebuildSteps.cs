/*
 * Builds, out of F# async closure objects, a sequence that rebuilds a file panel's side panel and
 * then the file panel itself. SidePanelRebuildStep starts it: it binds mainRec.rebuildSidePanel
 * for its panel to a FilePanelRebuildStep for the same panel. That step gets the current rebuild
 * function from the mainSplit2b.gRebuildFilePanel ref cell through CallRefRebuild, applies it with
 * file recalculation on, then binds the result to FinalUnitStarter so the run ends with unit. Bind
 * classes each pair one computation with the binder that receives its result. Stateless closures
 * are shared static Instance objects set by static constructors, while panel-specific steps are
 * built anew for each panel.
 */
using System;
using System.Data.Linq;
using System.Diagnostics;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using Db;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Office2013.Excel;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using PdfiumViewer;
using TaggerLibCSharp;
using static Misc;

public static partial class mainSplit3
{
    /// <summary>
    /// Unit-to-async closure whose async, once started, is driven by the shared CompleteUnitFuncD
    /// activation function; it holds no state, so one instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class DelayedUnitStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Set once by the static constructor and read-only afterwards, so all callers share this
        /// object.
        /// </summary>
        internal static readonly mainSplit3.DelayedUnitStart Instance;

        [DebuggerNonUserCode]
        internal DelayedUnitStart()
        {
        }

        /// <summary>
        /// The unit argument is ignored; each call wraps the same activation function in a new
        /// async value, and nothing runs until that async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.CompleteUnitFuncD.Instance);
        }

        static DelayedUnitStart()
        {
            mainSplit3.DelayedUnitStart.Instance = new mainSplit3.DelayedUnitStart();
        }
    }

    /// <summary>
    /// Async body that sequences two unit computations: started with an activation context, it runs
    /// computation and, on success, passes its unit result to binder and continues with the async
    /// binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindFirstStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Computation run first; set by the constructor and not changed by this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        /// <summary>
        /// Continuation applied to the result of computation; it decides what runs next.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindFirstStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// If computation fails or is cancelled, the context's own continuations handle it and
        /// binder is not called.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Activation function that finishes at once, reporting success with unit (null is the F# unit
    /// value) to the given context and doing no other work.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit3.UnitSuccessStep Instance;

        [DebuggerNonUserCode]
        internal UnitSuccessStep()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static UnitSuccessStep()
        {
            mainSplit3.UnitSuccessStep.Instance = new mainSplit3.UnitSuccessStep();
        }
    }

    /// <summary>
    /// Produces an async that, when started, completes straight away with unit through
    /// UnitSuccessStep; fits as the last binder of a chain with nothing left to do.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.UnitSuccessStarter Instance;

        [DebuggerNonUserCode]
        internal UnitSuccessStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.UnitSuccessStep.Instance);
        }

        static UnitSuccessStarter()
        {
            mainSplit3.UnitSuccessStarter.Instance = new mainSplit3.UnitSuccessStarter();
        }
    }

    /// <summary>
    /// Same two-stage sequencing as BindFirstStep2, with its own computation and binder pair.
    /// </summary>
    [Serializable]
    internal sealed class BindSecondStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSecondStep2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Binder that ignores its unit input and continues with the async from Misc.noActionA, called
    /// anew on every invocation rather than cached.
    /// </summary>
    [Serializable]
    internal sealed class NoActionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.NoActionStep Instance;

        [DebuggerNonUserCode]
        internal NoActionStep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return Misc.noActionA();
        }

        static NoActionStep()
        {
            mainSplit3.NoActionStep.Instance = new mainSplit3.NoActionStep();
        }
    }

    /// <summary>
    /// Activation function that signals unit success to its context; ImmediateUnitStarter wraps it.
    /// </summary>
    [Serializable]
    internal sealed class ImmediateUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit3.ImmediateUnitSuccess Instance;

        [DebuggerNonUserCode]
        internal ImmediateUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static ImmediateUnitSuccess()
        {
            mainSplit3.ImmediateUnitSuccess.Instance = new mainSplit3.ImmediateUnitSuccess();
        }
    }

    /// <summary>
    /// Returns a fresh async around the shared ImmediateUnitSuccess, so starting it finishes with
    /// unit and has no side effects here.
    /// </summary>
    [Serializable]
    internal sealed class ImmediateUnitStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.ImmediateUnitStarter Instance;

        [DebuggerNonUserCode]
        internal ImmediateUnitStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.ImmediateUnitSuccess.Instance);
        }

        static ImmediateUnitStarter()
        {
            mainSplit3.ImmediateUnitStarter.Instance = new mainSplit3.ImmediateUnitStarter();
        }
    }

    /// <summary>
    /// Another computation-then-binder pair; Bind runs computation in the caller's context before
    /// binder sees its result.
    /// </summary>
    [Serializable]
    internal sealed class BindThirdStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindThirdStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Like NoActionStep: ignores unit and calls Misc.noActionA on each invocation.
    /// </summary>
    [Serializable]
    internal sealed class NoActionStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.NoActionStarter Instance;

        [DebuggerNonUserCode]
        internal NoActionStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return Misc.noActionA();
        }

        static NoActionStarter()
        {
            mainSplit3.NoActionStarter.Instance = new mainSplit3.NoActionStarter();
        }
    }

    /// <summary>
    /// Adapter from the ref cell that may hold the file-panel rebuild function to that function
    /// itself; the function is curried over a rebuild option, a flag, the panel and an optional
    /// highlight target, and ends in a unit async.
    /// </summary>
    [Serializable]
    internal sealed class CallRefRebuild : FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>>, FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>
    {
        internal static readonly mainSplit3.CallRefRebuild Instance;

        [DebuggerNonUserCode]
        internal CallRefRebuild()
        {
        }

        public override FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>> Invoke(FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>> mf)
        {
            // The cell object itself is handed to callRef when this runs, so the result depends on
            // the cell's contents at that moment rather than when the closure was created.
            return MiscBeforeDb.callRef<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>(mf);
        }

        static CallRefRebuild()
        {
            mainSplit3.CallRefRebuild.Instance = new mainSplit3.CallRefRebuild();
        }
    }

    /// <summary>
    /// Activation function reporting unit success; it is the final stage after the file panel
    /// rebuild.
    /// </summary>
    [Serializable]
    internal sealed class FinalUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit3.FinalUnitSuccess Instance;

        [DebuggerNonUserCode]
        internal FinalUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static FinalUnitSuccess()
        {
            mainSplit3.FinalUnitSuccess.Instance = new mainSplit3.FinalUnitSuccess();
        }
    }

    /// <summary>
    /// Binder that closes the file panel stage: ignores unit and returns an async completing at
    /// once with unit through FinalUnitSuccess.
    /// </summary>
    [Serializable]
    internal sealed class FinalUnitStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.FinalUnitStarter Instance;

        [DebuggerNonUserCode]
        internal FinalUnitStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.FinalUnitSuccess.Instance);
        }

        static FinalUnitStarter()
        {
            mainSplit3.FinalUnitStarter.Instance = new mainSplit3.FinalUnitStarter();
        }
    }

    /// <summary>
    /// Pairs the file panel rebuild async with FinalUnitStarter inside FilePanelRebuildStep.
    /// </summary>
    [Serializable]
    internal sealed class BindFourthStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindFourthStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Second stage of the panel refresh, bound after the side panel rebuild; fp is the panel to
    /// rebuild and stays fixed for this closure's life.
    /// </summary>
    [Serializable]
    internal sealed class FilePanelRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal FilePanelRebuildStep(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // InvokeFast applies CallRefRebuild to the gRebuildFilePanel cell and then feeds the
            // returned function its four arguments in one call: Fpr_recalc_files_yes, true,
            // this.fp, and null, which is how F# represents None for the highlight option. The
            // result is an async that has not been started yet.
            FSharpAsync<Unit> rebuildFilePanel = FSharpFunc<FSharpRef<FSharpOption<FSharpFunc<Misc.file_panel_rebuild_option, FSharpFunc<bool, FSharpFunc<wnd_file_panel, FSharpFunc<FSharpOption<ctToHighlight>, FSharpAsync<Unit>>>>>>>, Misc.file_panel_rebuild_option>.InvokeFast<bool, wnd_file_panel, FSharpOption<ctToHighlight>, FSharpAsync<Unit>>(mainSplit3.CallRefRebuild.Instance, mainSplit2b.gRebuildFilePanel, Misc.file_panel_rebuild_option.Fpr_recalc_files_yes, true, this.fp, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = mainSplit3.FinalUnitStarter.Instance;
            // The rebuild runs only when the returned async is started; after it succeeds,
            // FinalUnitStarter supplies the closing unit result.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindFourthStep(rebuildFilePanel, continuation));
        }
    }

    /// <summary>
    /// Runs the side panel rebuild and then hands control to the FilePanelRebuildStep created for
    /// the same panel.
    /// </summary>
    [Serializable]
    internal sealed class BindFifthStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindFifthStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Entry step of the sequence for one panel: side panel rebuild, then file panel rebuild, then
    /// unit completion, each waiting for the one before.
    /// </summary>
    [Serializable]
    internal sealed class SidePanelRebuildStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        [DebuggerNonUserCode]
        internal SidePanelRebuildStep(wnd_file_panel fp)
        {
            this.fp = fp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            // mainRec.rebuildSidePanel is called each time this binder is invoked, giving the
            // async for the first stage; the file panel stage cannot begin until it has completed.
            FSharpAsync<Unit> rebuildSidePanel = mainRec.rebuildSidePanel(this.fp);
            // A new FilePanelRebuildStep carries the same fp so both stages act on one panel.
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new mainSplit3.FilePanelRebuildStep(this.fp);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindFifthStep(rebuildSidePanel, continuation));
        }
    }

    /// <summary>
    /// Another computation-then-binder pair with the same Bind behaviour as the classes above.
    /// </summary>
    [Serializable]
    internal sealed class BindSixthStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSixthStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Activation function that reports unit success to its context; PanelUnitStarter wraps it.
    /// </summary>
    [Serializable]
    internal sealed class PanelUnitSuccess : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly mainSplit3.PanelUnitSuccess Instance;

        [DebuggerNonUserCode]
        internal PanelUnitSuccess()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        static PanelUnitSuccess()
        {
            mainSplit3.PanelUnitSuccess.Instance = new mainSplit3.PanelUnitSuccess();
        }
    }

    /// <summary>
    /// Returns a new async around the shared PanelUnitSuccess, so starting it completes with unit
    /// at once.
    /// </summary>
    [Serializable]
    internal sealed class PanelUnitStarter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly mainSplit3.PanelUnitStarter Instance;

        [DebuggerNonUserCode]
        internal PanelUnitStarter()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unit)
        {
            return AsyncPrimitives.MakeAsync<Unit>(mainSplit3.PanelUnitSuccess.Instance);
        }

        static PanelUnitStarter()
        {
            mainSplit3.PanelUnitStarter.Instance = new mainSplit3.PanelUnitStarter();
        }
    }

    /// <summary>
    /// Same sequencing shape as the other Bind classes; computation runs first and binder receives
    /// its unit result.
    /// </summary>
    [Serializable]
    internal sealed class BindSeventhStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindSeventhStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind's type arguments are inferred here from computation and binder, both
            // unit-typed, giving the same call as the explicit form above.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
