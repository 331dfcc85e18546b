/*
 * Builds F# async computations, written as continuation classes, that turn an optional path and an
 * incoming flag into a yes or no AsyncPayload. A path check runs first. A None path gives false
 * without any drive call, while a Some path asks DriveLogger whether the directory or file exists
 * and passes that bool on unchanged. A combiner then answers CiaYes when either the incoming flag
 * or the check result is true, and CiaNo otherwise. The bind classes hand a computation and a
 * follow-up function to AsyncPrimitives.Bind, so the combiner runs only after the check has
 * produced its bool.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions {
    internal sealed partial class AnswerStepOne : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        /// <summary>
        /// Stores the payload that Invoke reports when the step is run.
        /// </summary>
        internal AnswerStepOne(AsyncPayload value) {
            this.value = value;
        }
        /// <summary>
        /// Completes the activation synchronously with the stored payload; wrapped by
        /// AsyncPrimitives.MakeAsync, it forms an async that returns a constant without awaiting
        /// anything.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// A constant-result step for an AsyncPayload, completing with whatever value it was built
    /// with.
    /// </summary>
    internal sealed class AnswerStepTwo : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        /// <summary>
        /// Public mutable field read on each Invoke, so changing it after construction changes what
        /// later runs return.
        /// </summary>
        public AsyncPayload value;
        internal AnswerStepTwo(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepThree : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepThree(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepFour : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepFour(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepFive : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepFive(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepSix : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepSix(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes with false; DirectoryExistsCheck uses it when the path option is None, so no drive
    /// lookup is made in that case.
    /// </summary>
    internal sealed class ConstantFalseAsyncStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        internal ConstantFalseAsyncStep() {
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncActivation<bool>.Success(ctxt, false);
        }
        /// <summary>
        /// Holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly ConstantFalseAsyncStep Instance = new ConstantFalseAsyncStep();
    }

    /// <summary>
    /// Completes with the bool it was built with; BoolToAsyncStep creates one per value to lift a
    /// plain bool back into an async.
    /// </summary>
    internal sealed class BoolResultStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        public bool Flag;
        internal BoolResultStep(bool flag) {
            this.Flag = flag;
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncActivation<bool>.Success(ctxt, Flag);
        }
    }

    /// <summary>
    /// Binder that returns its input unchanged as an async, so binding a computation to it yields
    /// the same bool the computation produced.
    /// </summary>
    internal sealed class BoolToAsyncStep : FSharpFunc<bool, FSharpAsync<bool>> {
        internal BoolToAsyncStep() {
        }
        public override FSharpAsync<bool> Invoke(bool flag) {
            return AsyncPrimitives.MakeAsync<bool>(new BoolResultStep(flag));
        }
        internal static readonly BoolToAsyncStep Instance = new BoolToAsyncStep();
    }

    /// <summary>
    /// Defers the bind until the async is started. Invoke passes the activation, the source
    /// computation and the binder to AsyncPrimitives.Bind, which runs the computation and feeds its
    /// result to the binder on the same continuation.
    /// </summary>
    internal sealed class BindBoolChain : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        internal BindBoolChain(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Produces the directory half of the check; the Unit argument lets it be passed to Delay so
    /// the work happens only when the async is started.
    /// </summary>
    internal sealed class DirectoryExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>> {
        public FSharpOption<string> mfkuPathAlt;
        internal DirectoryExistsCheck(FSharpOption<string> mfkuPathAlt) {
            this.mfkuPathAlt = mfkuPathAlt;
        }
        public override FSharpAsync<bool> Invoke(Unit unitVar) {
            // An F# option None is represented as null, so this branch is the no-path case and
            // yields false.
            if (mfkuPathAlt == null)
                return AsyncPrimitives.MakeAsync<bool>(ConstantFalseAsyncStep.Instance);

            // Value is read only after the None case has returned, so a path is present here.
            FSharpAsync<bool> exists = DriveLogger.directoryExists(mfkuPathAlt.Value);
            // Binding to the identity binder keeps the result as it is: a directory reported as
            // existing gives true, and anything else gives false.
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolChain(exists, BoolToAsyncStep.Instance));
        }
    }

    internal sealed class AnswerStepSeven : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepSeven(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepEight : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepEight(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Decides the answer after the directory check. With diresi true the result is CiaYes whatever
    /// the check returned; with diresi false it follows the check, so false and false give CiaNo.
    /// </summary>
    internal sealed class CombinedDirectoryFlagCheck : FSharpFunc<bool, FSharpAsync<AsyncPayload>> {
        public bool diresi;
        internal CombinedDirectoryFlagCheck(bool diresi) {
            this.diresi = diresi;
        }
        public override FSharpAsync<AsyncPayload> Invoke(bool cond2) {
            if (diresi || cond2)
                return AsyncPrimitives.MakeAsync<AsyncPayload>(new AnswerStepSeven(AsyncPayload.CiaYes));
            return AsyncPrimitives.MakeAsync<AsyncPayload>(new AnswerStepEight(AsyncPayload.CiaNo));
        }
    }

    /// <summary>
    /// Binds a bool-producing computation to a function that turns that bool into an AsyncPayload
    /// async; the binder is called only after the computation completes.
    /// </summary>
    internal sealed class BindYesNoChain : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<AsyncPayload>> binder;
        internal BindYesNoChain(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<AsyncPayload>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncPrimitives.Bind<AsyncPayload, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step keyed by the incoming flag. Traces: diresi false with a None path gives a check
    /// of false, then CiaNo; diresi true with a None path gives CiaYes; diresi false with a Some
    /// path whose directory exists gives CiaYes.
    /// </summary>
    internal sealed class DirectoryCheckWorkflow : FSharpFunc<bool, FSharpAsync<AsyncPayload>> {
        public FSharpOption<string> mfkuPathAlt;
        internal DirectoryCheckWorkflow(FSharpOption<string> mfkuPathAlt) {
            this.mfkuPathAlt = mfkuPathAlt;
        }
        public override FSharpAsync<AsyncPayload> Invoke(bool diresi) {
            // Delay wraps DirectoryExistsCheck so DriveLogger.directoryExists is called when the
            // workflow runs, not when it is built.
            FSharpAsync<bool> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new DirectoryExistsCheck(mfkuPathAlt));
            FSharpFunc<bool, FSharpAsync<AsyncPayload>> decide = new CombinedDirectoryFlagCheck(diresi);
            // The check is bound before the decision, so the directory lookup still runs when
            // diresi is already true; the || in the combiner is applied only after the lookup
            // returns.
            return AsyncPrimitives.MakeAsync<AsyncPayload>(new BindYesNoChain(check, decide));
        }
    }

    /// <summary>
    /// Same bind shape as BindYesNoChain, taking a bool computation and a bool-to-AsyncPayload
    /// binder.
    /// </summary>
    internal sealed class BindYesNoStep : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<AsyncPayload>> binder;
        internal BindYesNoStep(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<AsyncPayload>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncPrimitives.Bind<AsyncPayload, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes with false for the file check when no path is given.
    /// </summary>
    internal sealed class ConstantFalseBoolStep : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        internal ConstantFalseBoolStep() {
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncActivation<bool>.Success(ctxt, false);
        }
        internal static readonly ConstantFalseBoolStep Instance = new ConstantFalseBoolStep();
    }

    internal sealed class BoolResultWrapper : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        public bool Flag;
        internal BoolResultWrapper(bool flag) {
            this.Flag = flag;
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncActivation<bool>.Success(ctxt, Flag);
        }
    }

    /// <summary>
    /// Identity binder for the file check, lifting the existence result back into an async without
    /// changing it.
    /// </summary>
    internal sealed class BoolToAsyncPassthrough : FSharpFunc<bool, FSharpAsync<bool>> {
        internal BoolToAsyncPassthrough() {
        }
        public override FSharpAsync<bool> Invoke(bool flag) {
            return AsyncPrimitives.MakeAsync<bool>(new BoolResultWrapper(flag));
        }
        internal static readonly BoolToAsyncPassthrough Instance = new BoolToAsyncPassthrough();
    }

    /// <summary>
    /// Runs the file existence computation through AsyncPrimitives.Bind and hands its bool to the
    /// passthrough binder.
    /// </summary>
    internal sealed class BindBoolSequence : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
        public FSharpAsync<bool> computation;
        public FSharpFunc<bool, FSharpAsync<bool>> binder;
        internal BindBoolSequence(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<bool>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
            return AsyncPrimitives.Bind<bool, bool>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// File counterpart of DirectoryExistsCheck: None gives false, while a Some path asks
    /// DriveLogger.fileExists and passes its answer through.
    /// </summary>
    internal sealed class FileExistsCheck : FSharpFunc<Unit, FSharpAsync<bool>> {
        public FSharpOption<string> mfkuPathAlt;
        internal FileExistsCheck(FSharpOption<string> mfkuPathAlt) {
            this.mfkuPathAlt = mfkuPathAlt;
        }
        public override FSharpAsync<bool> Invoke(Unit unitVar) {
            if (mfkuPathAlt == null)
                return AsyncPrimitives.MakeAsync<bool>(ConstantFalseBoolStep.Instance);

            // Value is read only after the None case has returned.
            FSharpAsync<bool> exists = DriveLogger.fileExists(mfkuPathAlt.Value);
            return AsyncPrimitives.MakeAsync<bool>(new BindBoolSequence(exists, BoolToAsyncPassthrough.Instance));
        }
    }

    internal sealed class AnswerStepNine : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepNine(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    internal sealed class AnswerStepTen : FSharpFunc<AsyncActivation<AsyncPayload>, AsyncReturn> {
        public AsyncPayload value;
        internal AnswerStepTen(AsyncPayload value) {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<AsyncPayload> ctxt) {
            return AsyncActivation<AsyncPayload>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Combines the incoming cond1 with the file result cond2. Either one true gives CiaYes, and
    /// both false give CiaNo; for example, cond1 false and a missing file give CiaNo.
    /// </summary>
    internal sealed class CombinedFlagCheck : FSharpFunc<bool, FSharpAsync<AsyncPayload>> {
        public bool cond1;
        internal CombinedFlagCheck(bool cond1) {
            this.cond1 = cond1;
        }
        public override FSharpAsync<AsyncPayload> Invoke(bool cond2) {
            if (cond1 || cond2)
                return AsyncPrimitives.MakeAsync<AsyncPayload>(new AnswerStepNine(AsyncPayload.CiaYes));
            return AsyncPrimitives.MakeAsync<AsyncPayload>(new AnswerStepTen(AsyncPayload.CiaNo));
        }
    }
}
