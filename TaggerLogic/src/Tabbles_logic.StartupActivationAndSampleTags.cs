/*
 * Builds a startup sequence as a chain of asynchronous steps, each step creating the next, so the
 * whole chain runs in a fixed order once an ActivationStep's async is started. The order is:
 * handle the activation result, run disp, show the sample-tag splash message, run bg, obtain an
 * integer through sqlServerInterop.ccr_toDel, import a bundled zip database only when that integer
 * is 1, run disp again, show the retrieving-tags message, read a bool through critSec, compute
 * suggested tabbles with it, and pass the result to SuggestedTabblesComputation. Step classes
 * start one async and pair it with the next step in a bind node whose Invoke just calls
 * AsyncPrimitives.Bind. The userData given to ActivationStep is handed on to every later step, and
 * one ProgressBar is carried from the sample-tag step to the import.
 */
using TaggerLibCSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Controls;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    /// <summary>
    /// Last bind node of the chain: Bind runs computation, passes its
    /// suggestedTabblesComputationResult to binder, and continues under the same ctxt, so the
    /// caller's continuation fires only after both have finished.
    /// </summary>
    [Serializable]
    internal sealed class SuggestedTabblesBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<suggestedTabblesComputationResult> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SuggestedTabblesBinder(FSharpAsync<suggestedTabblesComputationResult> computation, FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, suggestedTabblesComputationResult>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the bool read in RetrieveTagsStep and starts the suggestion computation for uid
    /// with it.
    /// </summary>
    [Serializable]
    internal sealed class TagSuggestionStarter : FSharpFunc<bool, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal TagSuggestionStarter(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(bool showTagsOfSubord)
        {
            // The string argument is a fixed caller label and the last argument is null;
            // showTagsOfSubord is the value produced by critSec in RetrieveTagsStep.
            FSharpAsync<suggestedTabblesComputationResult> computation =
                MiscAfterDb.computeSuggestedTabblesForWorkspace2("chiamato da continueAfterValidLoginAndDbVersion", showTagsOfSubord, uid, null);

            // SuggestedTabblesComputation gets the computed result, so it cannot start before the
            // computation completes.
            FSharpFunc<suggestedTabblesComputationResult, FSharpAsync<Unit>> binder = new SuggestedTabblesComputation(uid);

            // MakeAsync wraps the bind node as a cold async: Bind is only called when the returned
            // async is run.
            return AsyncPrimitives.MakeAsync<Unit>(new SuggestedTabblesBinder(computation, binder));
        }
    }

    /// <summary>
    /// Bind node for a bool-valued computation; the bool becomes the argument of binder, which here
    /// is a TagSuggestionStarter.
    /// </summary>
    [Serializable]
    internal sealed class BoolComputationBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BoolComputationBinder(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, bool>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class RetrieveTagsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal RetrieveTagsStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            // The splash message is set synchronously when this step runs, before any of the
            // awaited work below has started.
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = sd(Resource1.retrievingYourTags);

            // The flag is read through critSec and delivered to TagSuggestionStarter as
            // showTagsOfSubord.
            FSharpAsync<bool> computation = critSec<bool>(ShowTagsFlagGetter.Instance);

            FSharpFunc<bool, FSharpAsync<Unit>> binder = new TagSuggestionStarter(uid);

            return AsyncPrimitives.MakeAsync<Unit>(new BoolComputationBinder(computation, binder));
        }
    }

    /// <summary>
    /// Bind node used by DispatchThenRetrieve: RetrieveTagsStep receives the Unit result of disp()
    /// only after disp() completes.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal UnitBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Second half of the startup chain; XmlImportStep wraps it in DefaultAsyncBuilder.Delay, so
    /// disp() here is called only when that delayed async starts, which is after the optional
    /// import.
    /// </summary>
    [Serializable]
    internal sealed class DispatchThenRetrieve : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal DispatchThenRetrieve(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> computation = disp();

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RetrieveTagsStep(uid);

            return AsyncPrimitives.MakeAsync<Unit>(new UnitBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Continuation that ignores its Unit argument and returns the async given at construction,
    /// letting an already built async serve as the second half of a Bind.
    /// </summary>
    [Serializable]
    internal sealed class DelayedUnitComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal DelayedUnitComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Bind node that runs computation1 (the import or an empty Zero) and then part2, composing two
    /// unit asyncs in sequence.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceUnitBind(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class XmlImportStep : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public userData uid;

        public ProgressBar progressBar;

        [DebuggerNonUserCode]
        internal XmlImportStep(userData uid, ProgressBar progressBar)
        {
            this.uid = uid;
            this.progressBar = progressBar;
        }

        public override FSharpAsync<Unit> Invoke(int shouldImportXml)
        {
            FSharpAsync<Unit> part1;

            // Only exactly 1 triggers the import: 0, 2 or -1 all take the else branch and go
            // straight on to the dispatch and tag retrieval.
            if (shouldImportXml == 1)
            {
                String fileName;

                // gIsConfid selects which of the two bundled zip names is loaded.
                if (gIsConfid)
                {
                    fileName = "defaultDbConfid.zip";
                }
                else
                {
                    fileName = "defaultDbTabbles.zip";
                }

                // The zip is looked for next to the executing assembly. CodeBase is a URI, so it
                // is parsed and its path unescaped before the directory is taken; for example a
                // path ending in My%20Dir/app.dll yields the directory My Dir, and the chosen zip
                // name is then appended.
                String codeBase = Assembly.GetExecutingAssembly().CodeBase;

                UriBuilder uri = new UriBuilder(codeBase);

                String dataSource =
                    Path.Combine(
                        Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)), fileName);

                // The callbacks, importer and DelayedFalse are passed through their Instance
                // members; progressBar is the one created in CreateSampleTagsStep.
                FSharpAsync<Unit> computation =
                    dbImportExport.importXmlIntoSqlServer(
                        LogNoAccessRights.Instance, LogCorruptedXml.Instance, DefaultXmlImporter<dbImportExport.xmlDb>.Instance, DelayedFalse.Instance, dataSource, progressBar);

                // AsyncUnitRunner.Instance runs after the import finishes and is part of part1, so
                // the dispatch below also waits for it.
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = AsyncUnitRunner.Instance;

                part1 = AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync5(computation, binder));
            }
            else
            {
                // Zero is an already completed unit async, so part1 is set on both branches and
                // the sequencing below is shared.
                part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpAsync<Unit> computation1 = part1;

            // Delay defers building the DispatchThenRetrieve chain until part1 has finished and
            // nextAsync is started.
            FSharpAsync<Unit> nextAsync =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DispatchThenRetrieve(uid));

            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new DelayedUnitComputation(nextAsync);

            return AsyncPrimitives.MakeAsync<Unit>(new SequenceUnitBind(computation1, part2));
        }
    }

    /// <summary>
    /// Bind node that feeds the integer from ccr_toDel into XmlImportStep as shouldImportXml.
    /// </summary>
    [Serializable]
    internal sealed class IntComputationBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<int> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal IntComputationBinder(FSharpAsync<int> computation, FSharpFunc<int, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, int>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Obtains an integer through sqlServerInterop.ccr_toDel with a UserCountDelay for uid and
    /// hands it, with the ProgressBar, to XmlImportStep as the import decision.
    /// </summary>
    [Serializable]
    internal sealed class DeleteThenImport : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public ProgressBar progressBar;

        [DebuggerNonUserCode]
        internal DeleteThenImport(userData uid, ProgressBar progressBar)
        {
            this.uid = uid;
            this.progressBar = progressBar;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            FSharpAsync<int> computation = sqlServerInterop.ccr_toDel<int>(new UserCountDelay(uid));

            FSharpFunc<int, FSharpAsync<Unit>> binder = new XmlImportStep(uid, this.progressBar);

            return AsyncPrimitives.MakeAsync<Unit>(new IntComputationBinder(computation, binder));
        }
    }

    /// <summary>
    /// Bind node ordering bg() before DeleteThenImport, so the integer query starts only after bg()
    /// completes.
    /// </summary>
    [Serializable]
    internal sealed class ProgressBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ProgressBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    internal sealed class CreateSampleTagsStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal CreateSampleTagsStep(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            // The sample-tag message is shown before bg() and the import decision, and stays until
            // RetrieveTagsStep sets the next one in this chain.
            dbFunctionsWithTransactions.gSplashScreen.txt.Text = sd(Resource1.creatingSampleTags);

            // A new ProgressBar is created each time this step runs and travels through
            // DeleteThenImport and XmlImportStep to importXmlIntoSqlServer; it is used only when
            // the import branch is taken.
            var progressBar = new ProgressBar();

            FSharpAsync<Unit> computation = bg();

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DeleteThenImport(uid, progressBar);

            return AsyncPrimitives.MakeAsync<Unit>(new ProgressBindStep(computation, binder));
        }
    }

    /// <summary>
    /// Bind node ordering disp() before CreateSampleTagsStep.
    /// </summary>
    [Serializable]
    internal sealed class SampleTagsBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal SampleTagsBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Runs after the activation result has been handled; calls disp() and only then moves on to
    /// the sample-tag phase.
    /// </summary>
    [Serializable]
    internal sealed class DispatchThenSampleTags : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal DispatchThenSampleTags(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            FSharpAsync<Unit> computation = disp();

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new CreateSampleTagsStep(uid);

            return AsyncPrimitives.MakeAsync<Unit>(new SampleTagsBind(computation, binder));
        }
    }

    /// <summary>
    /// Bind node ordering gestisciActivResult before DispatchThenSampleTags.
    /// </summary>
    [Serializable]
    internal sealed class ActivationBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal ActivationBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry step of the chain: given Unit, it handles activResult for uid and then continues
    /// through every later step; the returned async is cold, so nothing in the chain runs until the
    /// caller starts it.
    /// </summary>
    [Serializable]
    internal sealed class ActivationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;

        public Misc.activationResult activResult;

        [DebuggerNonUserCode]
        internal ActivationStep(userData uid, Misc.activationResult activResult)
        {
            this.uid = uid;
            this.activResult = activResult;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            // The activation result is handled first, before any splash message change or database
            // work in this chain.
            FSharpAsync<Unit> computation =
                activation.gestisciActivResult(activResult, uid);

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new DispatchThenSampleTags(uid);

            return AsyncPrimitives.MakeAsync<Unit>(new ActivationBind(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
