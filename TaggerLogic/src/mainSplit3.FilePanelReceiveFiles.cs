/*
 * Builds a chain of F# async steps for a file panel. The chain loads the cts derived from folders,
 * handles the case where only open folders were found, then shows a status message and waits on
 * CheckDrawRightAsync before handing off to AfterReceiveFilesStep. Each step class is a function
 * object whose Invoke builds the next async, so control flows LoadCtsFromFoldersStep →
 * ProcessOpenFoldersStep → CheckOpenFoldersStep → DispatchThenReceiveStep → ReceiveFilesStep. The
 * same panel, id, highlight option, user data, filter text and callback are copied forward through
 * each step's constructor so later steps can be built. The small Bind, Sequence and Return classes
 * only glue two asyncs together with AsyncPrimitives.Bind.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using TaggerLibCSharp;

public static partial class mainSplit3
{
    /// <summary>
    /// Last step built here: it runs once DispatchThenReceiveStep's disp() computation has
    /// finished, updates fp's status bar, then binds CheckDrawRightAsync to AfterReceiveFilesStep.
    /// </summary>
    [Serializable]
    internal sealed class ReceiveFilesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The panel whose status bar is written, and which is passed to CheckDrawRightAsync and to
        /// the next step.
        /// </summary>
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        /// <summary>
        /// Identifier handed to CheckDrawRightAsync together with fp; it is forwarded unchanged
        /// from LoadCtsFromFoldersStep.
        /// </summary>
        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        /// <summary>
        /// Result of calcCtsFromFolders, held here only to be forwarded to AfterReceiveFilesStep.
        /// </summary>
        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        internal ReceiveFilesStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // These writes touch WPF controls, which must happen on the thread that owns fp. They
            // run when the chain reaches this step, after disp(), not when the step object is
            // constructed.
            fp.lblStatusBar.Text = Tabbles_decl.sd(Resource1.receivingFilesAndTagsFromServer);
            fp.dpStatusBar.Visibility = Visibility.Visible;
            // The third argument is passed as null; AfterReceiveFilesStep runs only after this
            // computation completes.
            FSharpAsync<Unit> receive = mainSplit3.CheckDrawRightAsync(fp, myUniqueId, null);
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new mainSplit3.AfterReceiveFilesStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders);
            // MakeAsync wraps the bind, so nothing in receive starts until the returned async is
            // run. If receive fails, next is never invoked and the error goes to the caller's
            // exception continuation.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindComputationStep(receive, next));
        }
    }

    /// <summary>
    /// Adapts a unit computation and a binder into the raw form MakeAsync accepts. Running it runs
    /// computation, calls binder with its result, and continues with the async the binder returns.
    /// ReceiveFilesStep, DispatchThenReceiveStep and CheckOpenFoldersStep use it.
    /// </summary>
    [Serializable]
    internal sealed class BindComputationStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindComputationStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // ctxt carries the success, exception and cancellation continuations. Bind threads
            // them through both halves, so the pair completes, fails or cancels as one.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Runs Tabbles_decl.disp() and, once it completes, builds and runs ReceiveFilesStep with the
    /// same eight values. It is reached from CheckOpenFoldersStep through Delay, so it is built
    /// only after the open-folders branch is done.
    /// </summary>
    [Serializable]
    internal sealed class DispatchThenReceiveStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        internal DispatchThenReceiveStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Awaited before ReceiveFilesStep, so the status bar writes there come after it.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new mainSplit3.ReceiveFilesStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindComputationStep(dispatch, next));
        }
    }

    /// <summary>
    /// Binder that ignores its unit argument and returns a stored computation. CheckOpenFoldersStep
    /// uses it to make the delayed DispatchThenReceiveStep run after the open-folders branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputationStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as BindComputationStep. CheckOpenFoldersStep uses it to run computation1 and then
    /// the computation that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAfterFirstStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceAfterFirstStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Takes a second look at ctsFromFolders. In the only-open-folders case it runs disp() and then
    /// OpenFoldersContinuation with the folder list; in any other case it does nothing. In both
    /// cases DispatchThenReceiveStep follows.
    /// </summary>
    [Serializable]
    internal sealed class CheckOpenFoldersStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        public dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders;

        internal CheckOpenFoldersStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed, dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
            this.ctsFromFolders = ctsFromFolders;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> first;
            dbFunctionsWithTransactions.ctsFromFolders current = ctsFromFolders;
            // True only for the CiSonoSoloCartelleAperte case;
            // CiSonoCartelleAperteMaAncheQUalcosAltro and any other case take the else branch.
            // ProcessOpenFoldersStep makes the same test on the same value, so both steps agree on
            // the branch.
            if (!(current is dbFunctionsWithTransactions.ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro)
                && current is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)
            {
                dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte onlyFolders = (dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)current;
                // Item is the list carried by the case; it goes to OpenFoldersContinuation in
                // place of ctsFromFolders.
                FSharpList<Tabbles_decl.ctInDbFormat> folderCts = onlyFolders.Item;
                FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
                FSharpFunc<Unit, FSharpAsync<Unit>> next = new mainSplit3.OpenFoldersContinuation(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, folderCts);
                first = AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindComputationStep(dispatch, next));
            }
            else
            {
                // Zero completes at once with unit, so the sequence goes straight on to
                // DispatchThenReceiveStep.
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay defers DispatchThenReceiveStep.Invoke until first has completed. Its disp() is
            // therefore created and started only after the folder branch, if taken, has finished.
            FSharpAsync<Unit> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.DispatchThenReceiveStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders));
            FSharpFunc<Unit, FSharpAsync<Unit>> second = new mainSplit3.ReturnComputationStep(delayed);
            // first runs, then ReturnComputationStep hands back delayed, which runs next. Example:
            // with CiSonoSoloCartelleAperte the order is disp(), OpenFoldersContinuation, disp(),
            // ReceiveFilesStep; otherwise it is Zero, disp(), ReceiveFilesStep.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.SequenceAfterFirstStep(first, second));
        }
    }

    /// <summary>
    /// Same role as ReturnComputationStep. ProcessOpenFoldersStep uses it to return the delayed
    /// CheckOpenFoldersStep after its first part.
    /// </summary>
    [Serializable]
    internal sealed class ReturnAfterDelayStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnAfterDelayStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Same bind as the other sequence classes. ProcessOpenFoldersStep uses it to run first and
    /// then the computation that part2 returns.
    /// </summary>
    [Serializable]
    internal sealed class SequenceWithSecondStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;

        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceWithSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Binder for the result of calcCtsFromFolders. In the only-open-folders case it logs the
    /// folder list, then continues with CheckOpenFoldersStep, which receives the same result.
    /// </summary>
    [Serializable]
    internal sealed class ProcessOpenFoldersStep : FSharpFunc<dbFunctionsWithTransactions.ctsFromFolders, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        internal ProcessOpenFoldersStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.ctsFromFolders ctsFromFolders)
        {
            FSharpAsync<Unit> first;
            // Inverse of the test in CheckOpenFoldersStep: any case other than
            // CiSonoSoloCartelleAperte lands here.
            if (ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoCartelleAperteMaAncheQUalcosAltro
                || !(ctsFromFolders is dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte))
            {
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte onlyFolders = (dbFunctionsWithTransactions.ctsFromFolders.CiSonoSoloCartelleAperte)ctsFromFolders;
                FSharpList<Tabbles_decl.ctInDbFormat> folderCts = onlyFolders.Item;
                // Called synchronously with the case's list while the binder runs, before any
                // later async part starts.
                mainSplit3.logFilesToShow<Tabbles_decl.ctInDbFormat>(fp, folderCts);
                // Both branches yield Zero; the branch only decides whether logFilesToShow is
                // called.
                first = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Passing ctsFromFolders on lets CheckOpenFoldersStep repeat the case test and lets
            // AfterReceiveFilesStep receive the value later.
            FSharpAsync<Unit> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new mainSplit3.CheckOpenFoldersStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed, ctsFromFolders));
            FSharpFunc<Unit, FSharpAsync<Unit>> second = new mainSplit3.ReturnAfterDelayStep(delayed);
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.SequenceWithSecondStep(first, second));
        }
    }

    /// <summary>
    /// Typed bind whose computation yields a ctsFromFolders value instead of unit. The binder
    /// receives that value, which is how ProcessOpenFoldersStep gets it.
    /// </summary>
    [Serializable]
    internal sealed class BindCtsFromFoldersStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> computation;

        public FSharpFunc<dbFunctionsWithTransactions.ctsFromFolders, FSharpAsync<Unit>> binder;

        internal BindCtsFromFoldersStep(FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> computation, FSharpFunc<dbFunctionsWithTransactions.ctsFromFolders, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // The type arguments give the result type Unit first, then the input type
            // ctsFromFolders.
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.ctsFromFolders>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry of the chain in this file: invoking it starts calcCtsFromFolders for fp and binds the
    /// result to ProcessOpenFoldersStep. It takes no ctsFromFolders because that value is produced
    /// here.
    /// </summary>
    [Serializable]
    internal sealed class LoadCtsFromFoldersStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_file_panel fp;

        public FSharpOption<Misc.ctToHighlight> ctToHighlight;

        public long myUniqueId;

        public FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;

        public Tabbles_decl.userData uid;

        public bool thereIsAFolderInAtb;

        public string file_filter_untrimmed;

        internal LoadCtsFromFoldersStep(wnd_file_panel fp, FSharpOption<Misc.ctToHighlight> ctToHighlight, long myUniqueId, FSharpFunc<Unit, FSharpAsync<Unit>> terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, Tabbles_decl.userData uid, bool thereIsAFolderInAtb, string file_filter_untrimmed)
        {
            this.fp = fp;
            this.ctToHighlight = ctToHighlight;
            this.myUniqueId = myUniqueId;
            this.terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp = terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp;
            this.uid = uid;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.file_filter_untrimmed = file_filter_untrimmed;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The callback is passed wrapped in Some, along with fp, Normal dispatcher priority,
            // uid, the untrimmed filter text and true. The same callback is also forwarded down
            // the chain.
            FSharpAsync<dbFunctionsWithTransactions.ctsFromFolders> loadCts = mainSplit2.calcCtsFromFolders<DispatcherPriority>(FSharpOption<FSharpFunc<Unit, FSharpAsync<Unit>>>.Some(terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp), fp, DispatcherPriority.Normal, uid, file_filter_untrimmed, true);
            FSharpFunc<dbFunctionsWithTransactions.ctsFromFolders, FSharpAsync<Unit>> next = new mainSplit3.ProcessOpenFoldersStep(fp, ctToHighlight, myUniqueId, terminaSeNonHaiPiuIlDirittoDiDisegnareSuQuestoFp, uid, thereIsAFolderInAtb, file_filter_untrimmed);
            // Nothing runs until the returned async is started. A failure in loadCts skips every
            // later step, including the status bar update.
            return AsyncPrimitives.MakeAsync<Unit>(new mainSplit3.BindCtsFromFoldersStep(loadCts, next));
        }
    }

    [Serializable]
    internal sealed partial class PendingComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Computation that Invoke returns unchanged, whatever unit it receives.
        /// </summary>
        public FSharpAsync<Unit> computation2;

        internal PendingComputationStep(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}
