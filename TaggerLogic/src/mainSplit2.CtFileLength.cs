/*
 * Builds async lookups for stored entries out of F# async closures. CheckCtAsync picks a url,
 * generic or file lookup for one ctInDbFormat entry. The other classes compute an (entry, length,
 * file name) triple for a file. Each Bind* class pairs a first computation with a continuation and
 * hands both to AsyncPrimitives.Bind, so the continuation only sees the first result. Each *Result
 * or Wrapper class completes the async with a value it already holds. For a file, fileExists runs
 * first; only when it is true do Tabbles_decl.bg(), newFileInfo and FileInfo.Length follow.
 * LengthToCtFile then takes the length through Tabbles_decl.disp() and pairs it with the file
 * name.
 */
using System;
using System.IO;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static Tabbles_decl;
using static DriveLogger;

public static partial class mainSplit2
{
    internal sealed partial class CheckCtAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, FSharpOption<global::System.DateTime>, string>>>
    {
        /// <summary>
        /// Chooses the lookup by case: a url entry and a generic entry each run their builder after
        /// Tabbles_decl.disp(), and anything else is treated as a file entry, so a new case added to
        /// ctInDbFormat falls through to the file path and its cast throws.
        /// </summary>
        public override FSharpAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The entry is read once into a local for the type tests; the casts further down read
            // this.Entry again and rely on it being the same case.
            ctInDbFormat a = this.Entry;
            // These locals serve only the file branch and are assigned only when the entry is
            // neither CtUrl nor CtGen.
            ctInDbFormat.CtFile b;
            fileInDbFormat c;
            FSharpAsync<bool> d;
            FSharpFunc<bool, FSharpAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>> e;
            // The url test is negated, so a url entry skips this block and reaches the url body at
            // the end, while every other entry is tested for CtGen next.
            if (!(a is ctInDbFormat.CtUrl))
            {
                if (a is ctInDbFormat.CtGen)
                {
                    // This cast matches the CtGen test just above; Item is the logicalGeneric
                    // payload passed to GenericEntryBuilder along with the whole entry.
                    ctInDbFormat.CtGen j = (ctInDbFormat.CtGen)this.Entry;
                    logicalGeneric k = j.Item;
                    FSharpAsync<Microsoft.FSharp.Core.Unit> l = Tabbles_decl.disp();
                    FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>> m = new GenericEntryBuilder(this.Entry, k);
                    // MakeAsync only wraps the binder, so nothing here, disp() included, runs
                    // until the caller starts the returned async.
                    return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>(new UnitBinder(l, m));
                }

                // Reached by every entry that is neither CtUrl nor CtGen; c is the file payload
                // whose fiPath drives the rest of this branch.
                b = (ctInDbFormat.CtFile)this.Entry;
                c = b.Item;
                // The file branch starts with a directory test on fiPath, and its bool is bound to
                // DirectoryCheckHandler, which also holds the entry and its payload.
                d = directoryExists(c.fiPath);
                e = new DirectoryCheckHandler(this.Entry, c);
                return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>(new BoolBinder(d, e));
            }

            // Url entries land here, and this cast matches the negated test at the top.
            ctInDbFormat.CtUrl f = (ctInDbFormat.CtUrl)this.Entry;
            logicalUrl g = f.Item;
            // The url branch binds with UnitBindContinuation2 while the generic branch uses
            // UnitBinder; both run their builder only after Tabbles_decl.disp() completes.
            FSharpAsync<Microsoft.FSharp.Core.Unit> h = Tabbles_decl.disp();
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>> i = new UrlEntryBuilder(this.Entry, g);
            return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, FSharpOption<DateTime>, string>>(new UnitBindContinuation2(h, i));
        }
    }

    /// <summary>
    /// Wraps Path.GetFileName of the entry's path as a unit function so warnIfTakesTooLong can call
    /// it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileNameGetter3 : FSharpFunc<Microsoft.FSharp.Core.Unit, string>
    {
        public fileInDbFormat File;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileNameGetter3(fileInDbFormat file)
        {
            this.File = file;
        }

        public override string Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // For a fiPath of C:\docs\a.txt this returns a.txt; a path ending in a directory
            // separator returns an empty string.
            return Path.GetFileName(this.File.fiPath);
        }
    }

    /// <summary>
    /// Completes the async at once with the stored triple and does no work itself, so the name must
    /// already be computed when it is built.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CtLengthResult : FSharpFunc<AsyncActivation<Tuple<ctInDbFormat, long, string>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Tuple<ctInDbFormat, long, string> value;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CtLengthResult(Tuple<ctInDbFormat, long, string> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ctInDbFormat, long, string>> ctxt)
        {
            return AsyncActivation<Tuple<ctInDbFormat, long, string>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Yields the triple with a fixed length of 0 and the file name, without any existence check or
    /// length read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class UrlEntryFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>>
    {
        public ctInDbFormat Entry;

        public fileInDbFormat File;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal UrlEntryFactory(ctInDbFormat entry, fileInDbFormat file)
        {
            this.Entry = entry;
            this.File = file;
        }

        public override FSharpAsync<Tuple<ctInDbFormat, long, string>> Invoke(Microsoft.FSharp.Core.Unit _arg1)
        {
            // The name is computed synchronously during Invoke, before the async exists; the async
            // only hands the finished triple back.
            string a = warnIfTakesTooLong(new FileNameGetter3(this.File));
            // The length slot is the constant 0L, so the result looks the same as a real empty
            // file.
            Tuple<ctInDbFormat, long, string> b = new Tuple<ctInDbFormat, long, string>(this.Entry, 0L, a);
            return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, long, string>>(new CtLengthResult(b));
        }
    }

    /// <summary>
    /// Runs a unit computation to completion, then the binder that produces the triple.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindCtResult : FSharpFunc<AsyncActivation<Tuple<ctInDbFormat, long, string>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindCtResult(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ctInDbFormat, long, string>> ctxt)
        {
            // Bind starts computation in ctxt and passes its result to binder; an exception from
            // computation goes to the context's error path, and the binder is not called.
            return AsyncPrimitives.Bind<Tuple<ctInDbFormat, long, string>, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable]
    internal sealed class ZeroLongStart : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        /// <summary>
        /// Stateless, so one shared instance serves every call.
        /// </summary>
        internal static readonly ZeroLongStart ZeroResult = new ZeroLongStart();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ZeroLongStart()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncActivation<long>.Success(ctxt, 0L);
        }
    }

    /// <summary>
    /// Wraps the FileInfo length read as a unit function for warnIfTakesTooLong.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FileLengthGetter : FSharpFunc<Microsoft.FSharp.Core.Unit, long>
    {
        public FileInfo fi;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileLengthGetter(FileInfo fi)
        {
            this.fi = fi;
        }

        public override long Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // FileInfo.Length throws FileNotFoundException if, at the moment of the read, the path
            // is missing or names a directory.
            return fi.Length;
        }
    }

    /// <summary>
    /// Completes the async with a length that was already read.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LongResultWrapper : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public long value;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LongResultWrapper(long value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncActivation<long>.Success(ctxt, this.value);
        }
    }

    [global::System.Serializable]
    internal sealed class FileLengthOrZero : FSharpFunc<FSharpOption<FileInfo>, FSharpAsync<long>>
    {
        /// <summary>
        /// Stateless continuation, shared by every FileLengthAsync.
        /// </summary>
        internal static readonly FileLengthOrZero Instance = new FileLengthOrZero();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileLengthOrZero()
        {
        }

        public override FSharpAsync<long> Invoke(FSharpOption<FileInfo> fi)
        {
            // An F# option's None is null, so this is the None case: with no FileInfo the length
            // is 0, which the result cannot tell apart from an existing empty file.
            if (fi == null)
                return AsyncPrimitives.MakeAsync<long>(ZeroLongStart.ZeroResult);

            FSharpOption<FileInfo> a = fi;
            // Only the Some case gets here, so Value is present.
            FileInfo b = a.Value;
            // The length is read synchronously while this continuation runs, before the returned
            // async is made; e.g. a 1024-byte file yields 1024 wrapped in LongResultWrapper.
            long c = warnIfTakesTooLong(new FileLengthGetter(b));
            return AsyncPrimitives.MakeAsync<long>(new LongResultWrapper(c));
        }
    }

    /// <summary>
    /// Runs newFileInfo first, then FileLengthOrZero on the option it yields.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindFileLengthOption : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FileInfo>> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FileInfo>, FSharpAsync<long>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindFileLengthOption(FSharpAsync<FSharpOption<FileInfo>> computation, FSharpFunc<FSharpOption<FileInfo>, FSharpAsync<long>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncPrimitives.Bind<long, FSharpOption<FileInfo>>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable]
    internal sealed class FileLengthAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<long>>
    {
        public fileInDbFormat fi;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileLengthAsync(fileInDbFormat fi)
        {
            this.fi = fi;
        }

        public override FSharpAsync<long> Invoke(Microsoft.FSharp.Core.Unit _arg3)
        {
            // newFileInfo may yield None or Some; FileLengthOrZero turns None into 0 and Some fi
            // into fi.Length.
            FSharpAsync<FSharpOption<FileInfo>> a = newFileInfo(this.fi.fiPath);
            FSharpFunc<FSharpOption<FileInfo>, FSharpAsync<long>> b = FileLengthOrZero.Instance;
            return AsyncPrimitives.MakeAsync<long>(new BindFileLengthOption(a, b));
        }
    }

    /// <summary>
    /// Binds a unit computation before the length chain; ExistenceLength passes Tabbles_decl.bg()
    /// here, so FileLengthAsync runs only after that completes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindLengthAfterDisp : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<long>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindLengthAfterDisp(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<long>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncPrimitives.Bind<long, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable]
    internal sealed class ZeroLongResult : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        /// <summary>
        /// A second zero-length singleton, used when fileExists reports the file absent, while
        /// ZeroLongStart covers newFileInfo yielding None.
        /// </summary>
        internal static readonly ZeroLongResult ZeroResult = new ZeroLongResult();

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ZeroLongResult()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncActivation<long>.Success(ctxt, 0L);
        }
    }

    /// <summary>
    /// Continuation after the existence check, so a missing file costs no Tabbles_decl.bg() switch and
    /// no FileInfo work.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExistenceLength : FSharpFunc<bool, FSharpAsync<long>>
    {
        public fileInDbFormat fi;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ExistenceLength(fileInDbFormat fi)
        {
            this.fi = fi;
        }

        public override FSharpAsync<long> Invoke(bool exi)
        {
            // Only an existing file switches to Tabbles_decl.bg() before its FileInfo is built and its
            // length read.
            if (exi)
            {
                FSharpAsync<Microsoft.FSharp.Core.Unit> a = Tabbles_decl.bg();
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<long>> b = new FileLengthAsync(fi);
                return AsyncPrimitives.MakeAsync<long>(new BindLengthAfterDisp(a, b));
            }

            // Absent file: the async completes with 0 at once, and newFileInfo is never called.
            return AsyncPrimitives.MakeAsync<long>(ZeroLongResult.ZeroResult);
        }
    }

    /// <summary>
    /// Runs the existence check first, then ExistenceLength on its bool.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindExistenceLength : FSharpFunc<AsyncActivation<long>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<long>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindExistenceLength(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<long>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<long> ctxt)
        {
            return AsyncPrimitives.Bind<long, bool>(ctxt, this.computation, this.binder);
        }
    }

    [global::System.Serializable]
    internal sealed class FileExistsLength : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<long>>
    {
        public fileInDbFormat fi;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FileExistsLength(fileInDbFormat fi)
        {
            this.fi = fi;
        }

        public override FSharpAsync<long> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Start of the length chain. Existing 1024-byte file: fileExists true, then bg(),
            // newFileInfo Some, Length 1024. Missing file: false, and 0 with no bg() switch.
            FSharpAsync<bool> a = fileExists(this.fi.fiPath);
            // The same fileInDbFormat is handed on, so the existence test and the later FileInfo
            // use the same fiPath.
            FSharpFunc<bool, FSharpAsync<long>> b = new ExistenceLength(fi);
            return AsyncPrimitives.MakeAsync<long>(new BindExistenceLength(a, b));
        }
    }

    /// <summary>
    /// Completes the async with the finished triple built by CtFileNameResult.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CtFileResult : FSharpFunc<AsyncActivation<Tuple<ctInDbFormat, long, string>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public Tuple<ctInDbFormat, long, string> value;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CtFileResult(Tuple<ctInDbFormat, long, string> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ctInDbFormat, long, string>> ctxt)
        {
            return AsyncActivation<Tuple<ctInDbFormat, long, string>>.Success(ctxt, this.value);
        }
    }

    /// <summary>
    /// Builds the final triple from a length that is already known.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CtFileNameResult : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>>
    {
        public ctInDbFormat ct;

        public fileInDbFormat fi;

        public long len;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CtFileNameResult(ctInDbFormat ct, fileInDbFormat fi, long len)
        {
            this.ct = ct;
            this.fi = fi;
            this.len = len;
        }

        public override FSharpAsync<Tuple<ctInDbFormat, long, string>> Invoke(Microsoft.FSharp.Core.Unit _arg6)
        {
            // The name is taken straight from fiPath here, not through warnIfTakesTooLong as
            // FileNameGetter3 does.
            string a = Path.GetFileName(this.fi.fiPath);
            // The order is entry, length, name; e.g. (ct, 1024, "a.txt") for C:\docs\a.txt.
            Tuple<ctInDbFormat, long, string> b = new Tuple<ctInDbFormat, long, string>(this.ct, this.len, a);
            return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, long, string>>(new CtFileResult(b));
        }
    }

    [global::System.Serializable]
    internal sealed class BindCtFileResult : FSharpFunc<AsyncActivation<Tuple<ctInDbFormat, long, string>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindCtFileResult(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ctInDbFormat, long, string>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<ctInDbFormat, long, string>, Microsoft.FSharp.Core.Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// Receives the computed length and switches back with Tabbles_decl.disp() before building the result,
    /// so the name read and the completion of the async happen after that switch.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LengthToCtFile : FSharpFunc<long, FSharpAsync<Tuple<ctInDbFormat, long, string>>>
    {
        public ctInDbFormat ct;

        public fileInDbFormat fi;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal LengthToCtFile(ctInDbFormat ct, fileInDbFormat fi)
        {
            this.ct = ct;
            this.fi = fi;
        }

        public override FSharpAsync<Tuple<ctInDbFormat, long, string>> Invoke(long len)
        {
            // len is captured into CtFileNameResult now, while disp() is only created here and
            // runs when BindCtFileResult is started.
            FSharpAsync<Microsoft.FSharp.Core.Unit> a = Tabbles_decl.disp();
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<ctInDbFormat, long, string>>> b = new CtFileNameResult(this.ct, this.fi, len);
            return AsyncPrimitives.MakeAsync<Tuple<ctInDbFormat, long, string>>(new BindCtFileResult(a, b));
        }
    }

    /// <summary>
    /// Binds any long-producing async to LengthToCtFile; a FileExistsLength chain fits this slot,
    /// giving 0 or the real length.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindLengthToCtFile : FSharpFunc<AsyncActivation<Tuple<ctInDbFormat, long, string>>, AsyncReturn>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<long> computation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<long, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal BindLengthToCtFile(FSharpAsync<long> computation, FSharpFunc<long, FSharpAsync<Tuple<ctInDbFormat, long, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<ctInDbFormat, long, string>> ctxt)
        {
            // The length computation runs first and its long goes to LengthToCtFile; if it throws,
            // the error goes to the context and LengthToCtFile never runs.
            return AsyncPrimitives.Bind<Tuple<ctInDbFormat, long, string>, long>(ctxt, this.computation, this.binder);
        }
    }
}
