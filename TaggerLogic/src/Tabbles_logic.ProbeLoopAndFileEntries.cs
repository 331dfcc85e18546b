/*
 * Builds F# async workflows by hand from small closure objects, in two groups. The first group is
 * an endless probe loop. ProbeLoop reads the user data once, then keeps repeating a try-with body
 * that runs Tabbles_decl.bg(), sleeps for 1000 to 1099 ms and continues into UserDataStep, sending
 * any exception to HandleExceptionAsync. The second group turns a path into an entry:
 * DirectoryEntryFactory delays a directoryExists check, and FileEntryBuilder stamps the result
 * with the machine name and the user's organization. ListBindStep and ListToTupleStep then package
 * a list of entries with the handle_explorer and categorize values, or give None when the list is
 * empty.
 */
using System;
using System.Windows.Controls;
using System.Diagnostics;
using System.Media;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Reflection;
using Db;
using static Tabbles_decl;

public static partial class Tabbles_logic
{
    internal sealed partial class UserDataStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Stores the user data handed down from ProbeLoop through RandomDelayStep, so this
        /// continuation, which runs after each delay, sees the value read when the loop started.
        /// </summary>
        [DebuggerNonUserCode]
        internal UserDataStep(userData ud)
        {
            this.UserInfo = ud;
        }
    }

    /// <summary>
    /// Async body that runs the delay computation and then the UserDataStep continuation; nothing
    /// runs until the workflow is started with an activation context.
    /// </summary>
    [Serializable]
    internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The step that must finish before binder is invoked; hidden from the debugger's variable
        /// view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindComputation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind starts computation on ctxt and, once it yields unit, invokes binder and
            // continues with its async. An exception in computation skips binder and reaches the
            // try-with that TryWithStep sets up around the pass.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation that runs after bg() finishes: it pauses, then hands on to UserDataStep.
    /// </summary>
    [Serializable]
    internal sealed class RandomDelayStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The single Random created for ProbeLoop; the same instance reaches every step of every
        /// pass.
        /// </summary>
        public Random rnd;

        public userData UserInfo;

        [DebuggerNonUserCode]
        internal RandomDelayStep(Random rnd, userData ud)
        {
            this.rnd = rnd;
            this.UserInfo = ud;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg1)
        {
            // Next(100) returns 0 to 99, so each pass waits 1000 to 1099 ms. For example, Next
            // returning 42 gives 1042 ms, so the passes do not fall on exact one-second ticks.
            FSharpAsync<Unit> computation = FSharpAsync.Sleep(1000 + rnd.Next(100));

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new UserDataStep(UserInfo);

            return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(computation, binder));
        }
    }

    /// <summary>
    /// Async body of one pass: runs bg() and then RandomDelayStep, which carries the delay and the
    /// rest of the pass.
    /// </summary>
    [Serializable]
    internal sealed class BindThenDelay : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindThenDelay(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Builds one pass of the loop. Because LoopBodyStep wraps it in Delay, it is invoked again on
    /// every pass, so bg() produces a fresh async each time.
    /// </summary>
    [Serializable]
    internal sealed class ProbeLoopStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Random rnd;

        public userData UserInfo;

        [DebuggerNonUserCode]
        internal ProbeLoopStep(Random rnd, userData ud)
        {
            this.rnd = rnd;
            this.UserInfo = ud;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // bg() is called here, when the pass is built, and its async runs before the random
            // delay.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();

            FSharpFunc<Unit, FSharpAsync<Unit>> binder = new RandomDelayStep(rnd, UserInfo);

            return AsyncPrimitives.MakeAsync<Unit>(new BindThenDelay(computation, binder));
        }
    }

    /// <summary>
    /// Handler for TryWithStep. It returns Some for every exception, so the try-with handles all of
    /// them by running HandleExceptionAsync instead of rethrowing.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
        /// <summary>
        /// The handler holds no state, so one shared instance serves every pass.
        /// </summary>
        internal static readonly ExceptionToOption Instance = new ExceptionToOption();

        [DebuggerNonUserCode]
        internal ExceptionToOption() { }

        public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<Unit>>.Some(HandleExceptionAsync(x));
        }
    }

    [Serializable]
    internal sealed class TryWithStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal TryWithStep(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Exceptions raised while running computation, including those from bg() and from the
            // sleep, are passed to ExceptionToOption.
            return AsyncPrimitives.TryWith<Unit>(ctxt, computation, ExceptionToOption.Instance);
        }
    }

    /// <summary>
    /// Body of the while loop: wraps one pass in the try-with, so a failing pass is handled inside
    /// the loop body.
    /// </summary>
    [Serializable]
    internal sealed class LoopBodyStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Random rnd;

        public userData UserInfo;

        [DebuggerNonUserCode]
        internal LoopBodyStep(Random rnd, userData ud)
        {
            this.rnd = rnd;
            this.UserInfo = ud;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Delay defers the call to ProbeLoopStep until the async runs. Exceptions thrown while
            // building the pass, such as from calling bg(), therefore fall inside the try-with
            // too.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProbeLoopStep(rnd, UserInfo));

            return AsyncPrimitives.MakeAsync<Unit>(new TryWithStep(computation));
        }
    }

    [Serializable]
    internal sealed class ProbeLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Random rnd;

        [DebuggerNonUserCode]
        internal ProbeLoop(Random rnd)
        {
            this.rnd = rnd;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Read once for each call to Invoke; every pass of the loop reuses this value.
            userData ud = Misc.getUid();

            // The condition is always true, so the loop never stops because of it; it ends only if
            // an exception escapes the body or the async is cancelled.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.While(AlwaysTrue2.Instance, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoopBodyStep(rnd, ud)));
        }
    }

    [Serializable]
    internal sealed class AlwaysTrue2 : FSharpFunc<Unit, bool>
    {
        internal static readonly AlwaysTrue2 Instance = new AlwaysTrue2();

        [DebuggerNonUserCode]
        internal AlwaysTrue2() { }

        public override bool Invoke(Unit unitVar)
        {
            return true;
        }
    }

    /// <summary>
    /// Checks for a UNC network path: it is true when the string starts with two backslashes, so
    /// \\server\share gives true and C:\dir gives false. A null path throws a
    /// NullReferenceException.
    /// </summary>
    [Serializable]
    internal sealed class UncPathCheck : FSharpFunc<string, bool>
    {
        internal static readonly UncPathCheck Instance = new UncPathCheck();

        [DebuggerNonUserCode]
        internal UncPathCheck() { }

        public override bool Invoke(string path)
        {
            return path.StartsWith("\\\\");
        }
    }

    /// <summary>
    /// Async body that completes at once with a stored option value, doing no work.
    /// </summary>
    [Serializable]
    internal sealed class OptionResult : FSharpFunc<AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value;

        [DebuggerNonUserCode]
        internal OptionResult(FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes at once with an entry that is already built; FileEntryBuilder uses it to return a
    /// plain value as an async.
    /// </summary>
    [Serializable]
    internal sealed class ResultHolder : FSharpFunc<AsyncActivation<ctInDbFormat>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ctInDbFormat value;

        [DebuggerNonUserCode]
        internal ResultHolder(ctInDbFormat value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInDbFormat> ctxt)
        {
            return AsyncActivation<ctInDbFormat>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class FileEntryBuilder : FSharpFunc<bool, FSharpAsync<ctInDbFormat>>
    {
        public userData uid;

        public string path;

        [DebuggerNonUserCode]
        internal FileEntryBuilder(userData uid, string path)
        {
            this.uid = uid;
            this.path = path;
        }

        public override FSharpAsync<ctInDbFormat> Invoke(bool is_dir)
        {
            // The entry records the path as given, this machine's name, the user's organization
            // and the directory flag. A false result from directoryExists, whatever its cause,
            // marks the path as not a directory.
            var ct = ctInDbFormat.NewCtFile(
                new fileInDbFormat(
                    path,
                    System.Environment.MachineName,
                    uid.udOrganization,
                    is_dir));

            return AsyncPrimitives.MakeAsync<ctInDbFormat>(new ResultHolder(ct));
        }
    }

    /// <summary>
    /// Async body that runs the directory check and passes its bool to FileEntryBuilder.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryCheckBind : FSharpFunc<AsyncActivation<ctInDbFormat>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder;

        [DebuggerNonUserCode]
        internal DirectoryCheckBind(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<ctInDbFormat> ctxt)
        {
            // If directoryExists fails, binder is never invoked and the exception propagates to
            // whoever runs the entry's async.
            return AsyncPrimitives.Bind<ctInDbFormat, bool>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DirectoryEntryStep : FSharpFunc<Unit, FSharpAsync<ctInDbFormat>>
    {
        public userData uid;

        public string path;

        [DebuggerNonUserCode]
        internal DirectoryEntryStep(userData uid, string path)
        {
            this.uid = uid;
            this.path = path;
        }

        public override FSharpAsync<ctInDbFormat> Invoke(Unit unitVar)
        {
            // The directory check runs first; its bool becomes is_dir in FileEntryBuilder.
            FSharpAsync<bool> computation = DriveLogger.directoryExists(path);

            FSharpFunc<bool, FSharpAsync<ctInDbFormat>> binder = new FileEntryBuilder(uid, path);

            return AsyncPrimitives.MakeAsync<ctInDbFormat>(new DirectoryCheckBind(computation, binder));
        }
    }

    /// <summary>
    /// Maps a path to an async that yields its entry. Because of Delay, creating the async does no
    /// I/O: directoryExists is called only when the async runs, and again each time it runs.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryEntryFactory : FSharpFunc<string, FSharpAsync<ctInDbFormat>>
    {
        public userData uid;

        [DebuggerNonUserCode]
        internal DirectoryEntryFactory(userData uid)
        {
            this.uid = uid;
        }

        public override FSharpAsync<ctInDbFormat> Invoke(string path)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DirectoryEntryStep(uid, path));
        }
    }

    /// <summary>
    /// Completes at once with a stored option; ListToTupleStep uses it for the None result of an
    /// empty list.
    /// </summary>
    [Serializable]
    internal sealed class OptionSuccess : FSharpFunc<AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value;

        [DebuggerNonUserCode]
        internal OptionSuccess(FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves the same as OptionSuccess; ListToTupleStep uses it for the Some result.
    /// </summary>
    [Serializable]
    internal sealed class OptionSuccessCopy : FSharpFunc<AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value;

        [DebuggerNonUserCode]
        internal OptionSuccessCopy(FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ListToTupleStep : FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>>
    {
        public bool categorize;

        public int handle_explorer;

        [DebuggerNonUserCode]
        internal ListToTupleStep(bool categorize, int handle_explorer)
        {
            this.categorize = categorize;
            this.handle_explorer = handle_explorer;
        }

        public override FSharpAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> Invoke(FSharpList<ctInDbFormat> l2)
        {
            FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>> tmpVar;

            // An F# list is empty exactly when its TailOrNull is null, so any list of one or more
            // entries goes to the Some branch.
            if (l2.TailOrNull == null)
            {
                // FSharpOption represents None as null, so an empty list yields None.
                tmpVar = null;

                return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>(new OptionSuccess(tmpVar));
            }

            // The tuple order is list, handle_explorer, categorize, which is not the constructor's
            // order of categorize, handle_explorer. For example, categorize true and handle 5 with
            // two entries gives Some((entries, 5, true)).
            Tuple<FSharpList<ctInDbFormat>, int, bool> value = new Tuple<FSharpList<ctInDbFormat>, int, bool>(l2, handle_explorer, categorize);

            tmpVar = FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>.Some(value);

            return AsyncPrimitives.MakeAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>(new OptionSuccessCopy(tmpVar));
        }
    }

    /// <summary>
    /// Async body that first produces the list of entries and then hands it to binder.
    /// </summary>
    [Serializable]
    internal sealed class ListBindStep : FSharpFunc<AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<ctInDbFormat>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>> binder;

        [DebuggerNonUserCode]
        internal ListBindStep(FSharpAsync<FSharpList<ctInDbFormat>> computation, FSharpFunc<FSharpList<ctInDbFormat>, FSharpAsync<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>> ctxt)
        {
            // Runs the list computation, then passes the resulting list to binder, such as a
            // ListToTupleStep, whose option becomes the result of this async.
            return AsyncPrimitives.Bind<FSharpOption<Tuple<FSharpList<ctInDbFormat>, int, bool>>, FSharpList<ctInDbFormat>>(ctxt, computation, binder);
        }
    }
}
