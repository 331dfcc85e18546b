/*
 * Builds F# asynchronous computations that yield a pair of optional strings for a file: the
 * formatted size first, then a last-write stamp. Every class here is a small function object that
 * captures its inputs in public fields and does its work in Invoke. LoadFileInfoAsync formats both
 * strings, then binds a unit-returning async step, and then hands the pair to
 * LengthAndStringAsync, which completes through SuccessStepAlt. TryWithStep guards a
 * pair-producing computation so that any exception is sent to ExceptionToOption. Several handlers
 * instead complete with a pair whose two options are both null.
 */
using System;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using StampPair = System.Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>;

public static partial class MiscBeforeDb
{
    internal sealed partial class DirectoryNotFoundHandler : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        internal static readonly DirectoryNotFoundHandler Instance = new DirectoryNotFoundHandler();

        /// <summary>
        /// Ignores its unit argument and builds a fresh async whose body is the captured success
        /// object wrapping a (None, None) pair.
        /// </summary>
        public override FSharpAsync<StampPair> Invoke(Unit _)
        {
            StampPair empty = new StampPair(null, null);
            return AsyncPrimitives.MakeAsync<StampPair>(new SuccessPairCapture(empty));
        }
    }

    /// <summary>
    /// Runs computation first and, once it completes with unit, calls binder to get the async that
    /// supplies the final pair; failures or cancellation in computation skip the binder.
    /// </summary>
    internal sealed class BindThen : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<StampPair>> binder;

        internal BindThen(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.Bind<StampPair, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class SuccessStep : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public StampPair value;

        internal SuccessStep(StampPair value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation directly with the captured pair, so the async finishes without
        /// any further work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncActivation<StampPair>.Success(ctxt, value);
        }
    }

    internal sealed class GenericDirectoryErrorHandler : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        internal static readonly GenericDirectoryErrorHandler Instance = new GenericDirectoryErrorHandler();

        /// <summary>
        /// Builds an async that completes with (None, None), so callers see both fields as absent
        /// rather than an exception.
        /// </summary>
        public override FSharpAsync<StampPair> Invoke(Unit _)
        {
            StampPair empty = new StampPair(null, null);
            return AsyncPrimitives.MakeAsync<StampPair>(new SuccessStep(empty));
        }
    }

    internal sealed class BindThenCopy : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<StampPair>> binder;

        internal BindThenCopy(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.Bind<StampPair, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class ExceptionToOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<StampPair>>>
    {
        internal static readonly ExceptionToOption Instance = new ExceptionToOption();

        /// <summary>
        /// Returning Some for every exception tells TryWith to handle it by running the async from
        /// HandleDirectoryAccessError; a None would have let the exception propagate.
        /// </summary>
        public override FSharpOption<FSharpAsync<StampPair>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<StampPair>>.Some(HandleDirectoryAccessError(x));
        }
    }

    internal sealed class TryWithStep : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<StampPair> computation;

        internal TryWithStep(FSharpAsync<StampPair> computation)
        {
            this.computation = computation;
        }

        /// <summary>
        /// Any exception raised while computation runs is passed to ExceptionToOption.Instance, and
        /// the async from HandleDirectoryAccessError continues in its place.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.TryWith<StampPair>(ctxt, computation, ExceptionToOption.Instance);
        }
    }

    internal sealed class SuccessStepCopy : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public StampPair value;

        internal SuccessStepCopy(StampPair value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncActivation<StampPair>.Success(ctxt, value);
        }
    }

    internal sealed class NullPairAsyncReplica : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        internal static readonly NullPairAsyncReplica Instance = new NullPairAsyncReplica();

        /// <summary>
        /// Builds an async that completes with (None, None) through SuccessStepCopy.
        /// </summary>
        public override FSharpAsync<StampPair> Invoke(Unit _)
        {
            StampPair empty = new StampPair(null, null);
            return AsyncPrimitives.MakeAsync<StampPair>(new SuccessStepCopy(empty));
        }
    }

    internal sealed class BindThenAlt : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<StampPair>> binder;

        internal BindThenAlt(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.Bind<StampPair, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class FormatModifiedStamp : FSharpFunc<Unit, string>
    {
        public DateTime now;
        public FileInfo finfo;

        internal FormatModifiedStamp(DateTime now, FileInfo finfo)
        {
            this.now = now;
            this.finfo = finfo;
        }

        /// <summary>
        /// Compares year, day and month separately with the captured now. A file written earlier on
        /// the same calendar day as now shows only its short time, while one from any other day
        /// shows only its short date. Both strings follow the current culture's formats.
        /// </summary>
        public override string Invoke(Unit _)
        {
            // LastWriteTime is local time, so the same-day test only matches if now was taken in
            // local time too.
            DateTime wtime = finfo.LastWriteTime;
            if (wtime.Year == now.Year && wtime.Day == now.Day && wtime.Month == now.Month)
                return wtime.ToShortTimeString();
            return wtime.ToShortDateString();
        }
    }

    internal sealed class FormatFileSize : FSharpFunc<Unit, string>
    {
        public FileInfo finfo;

        internal FormatFileSize(FileInfo finfo)
        {
            this.finfo = finfo;
        }

        public override string Invoke(Unit _)
        {
            // FileInfo.Length throws if the file no longer exists or is a directory; the exception
            // leaves Invoke unhandled here.
            return TaggerLibCSharp.FormatBytes.Format(finfo.Length);
        }
    }

    internal sealed class SuccessStepAlt : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public StampPair value;

        internal SuccessStepAlt(StampPair value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncActivation<StampPair>.Success(ctxt, value);
        }
    }

    internal sealed class LengthAndStringAsync : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        public string str;
        public string len;

        /// <summary>
        /// Parameters arrive as (str, len) but the pair is built as (len, str), so the order of the
        /// arguments and the order of the tuple differ.
        /// </summary>
        internal LengthAndStringAsync(string str, string len)
        {
            this.str = str;
            this.len = len;
        }

        public override FSharpAsync<StampPair> Invoke(Unit _)
        {
            // Both values are wrapped in Some, including when a string is null; only the null-pair
            // handlers produce None.
            StampPair result = new StampPair(FSharpOption<string>.Some(len), FSharpOption<string>.Some(str));
            return AsyncPrimitives.MakeAsync<StampPair>(new SuccessStepAlt(result));
        }
    }

    internal sealed class BindThenAlt2 : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<StampPair>> binder;

        internal BindThenAlt2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.Bind<StampPair, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed class LoadFileInfoAsync : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        public DateTime now;
        public FileInfo finfo;

        internal LoadFileInfoAsync(DateTime now, FileInfo finfo)
        {
            this.now = now;
            this.finfo = finfo;
        }

        /// <summary>
        /// Both strings are computed synchronously as soon as Invoke is called, before the dispatch
        /// async starts, so the file is read on the calling thread.
        /// </summary>
        public override FSharpAsync<StampPair> Invoke(Unit _)
        {
            // Each formatter runs inside DriveLogger.warnIfTakesTooLong, which returns the
            // formatter's string; the file system calls inside FormatModifiedStamp and
            // FormatFileSize can block.
            string str = DriveLogger.warnIfTakesTooLong<string>(new FormatModifiedStamp(now, finfo));
            string len = DriveLogger.warnIfTakesTooLong<string>(new FormatFileSize(finfo));
            // The pair is only produced after this unit async completes, because BindThenAlt2 runs
            // it before invoking rest.
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<StampPair>> rest = new LengthAndStringAsync(str, len);
            // The result is ordered as dispatch, then a completed pair; nothing here catches
            // exceptions, so wrapping in TryWithStep is what routes them to
            // HandleDirectoryAccessError.
            return AsyncPrimitives.MakeAsync<StampPair>(new BindThenAlt2(dispatch, rest));
        }
    }

    internal sealed class BindThenAlt3 : FSharpFunc<AsyncActivation<StampPair>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<StampPair>> binder;

        internal BindThenAlt3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<StampPair> ctxt)
        {
            return AsyncPrimitives.Bind<StampPair, Unit>(ctxt, computation, binder);
        }
    }

    internal sealed partial class FileStampDelayed : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        /// <summary>
        /// Captured so that every stamp built from this instance compares against the same moment.
        /// </summary>
        public DateTime now;
        public FileInfo finfo;

        internal FileStampDelayed(DateTime now, FileInfo finfo)
        {
            this.now = now;
            this.finfo = finfo;
        }
    }
}
