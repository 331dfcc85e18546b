/*
 * Builds an entry tuple for one file record: its cache record, an optional modification date and
 * its file name. Each F# async step is written out as its own closure class. One path awaits
 * Tabbles_decl.bg(), reads the last write time, awaits Tabbles_decl.disp(), then reads the name
 * and returns the tuple with Some date. Other builders return the name with no date. Step classes
 * keep their inputs in public fields and chain through AsyncPrimitives.Bind, handing the same two
 * records down so the last step can build the tuple. TryWithEntryAsync wraps a computation so that
 * an exception yields the UnreadableFileSortEntry2 result instead.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using EntryTuple = System.Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<System.DateTime>, string>;

public static partial class mainSplit2
{
    // Completes with an entry that has no modification date.
    internal sealed partial class ReturnNullDateTupleFunc : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        /// <summary>
        /// Passes the stored tuple straight to the success path of ctxt, so the async completes at
        /// once with no further scheduling.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncActivation<EntryTuple>.Success(ctxt, value);
        }
    }

    // Builds an entry with the file name only.
    [Serializable]
    internal sealed class FileEntryAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        /// <summary>
        /// Both records are kept so Invoke can place the cache record in the tuple as is and read
        /// the path from the file record.
        /// </summary>
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal FileEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }

        /// <summary>
        /// Runs only when a preceding Bind step calls it with (). The name is read inside
        /// DriveLogger.warnIfTakesTooLong, and the built tuple is wrapped in an async that
        /// completes immediately.
        /// </summary>
        public override FSharpAsync<EntryTuple> Invoke(Unit unit)
        {
            // A null FSharpOption is F#'s None, so consumers see this entry as having no
            // modification date.
            FSharpOption<DateTime> date = null;
            string name = DriveLogger.warnIfTakesTooLong<string>(new FileNameGetterTwo(FileRecord));
            EntryTuple entry = new EntryTuple(CacheRecord, date, name);
            return AsyncPrimitives.MakeAsync<EntryTuple>(new ReturnNullDateTupleFunc(entry));
        }
    }

    /// <summary>
    /// Sequences a unit computation before the binder. AsyncPrimitives.Bind starts computation
    /// under ctxt, calls binder with () once computation completes, and continues with the async
    /// that binder returns, so the final tuple reaches ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitThenEntry : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder;

        internal BindUnitThenEntry(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncPrimitives.Bind<EntryTuple, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Defers the read so DriveLogger.warnIfTakesTooLong performs it when it invokes this function,
    /// not when the object is built.
    /// </summary>
    [Serializable]
    internal sealed class LastWriteTimeGetter : FSharpFunc<Unit, DateTime>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal LastWriteTimeGetter(Tabbles_decl.fileInDbFormat fileRecord)
        {
            FileRecord = fileRecord;
        }

        public override DateTime Invoke(Unit unit)
        {
            // Directory.GetLastWriteTime accepts file paths as well as directory paths and reports
            // the time in local time.
            return System.IO.Directory.GetLastWriteTime(FileRecord.fiPath);
        }
    }

    [Serializable]
    internal sealed class FileNameGetter2 : FSharpFunc<Unit, string>
    {
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal FileNameGetter2(Tabbles_decl.fileInDbFormat fileRecord)
        {
            FileRecord = fileRecord;
        }

        public override string Invoke(Unit unit)
        {
            // Returns the text after the last directory separator. For example, "C:\docs\a.txt"
            // gives "a.txt", and a path ending in a separator gives an empty string.
            return System.IO.Path.GetFileName(FileRecord.fiPath);
        }
    }

    [Serializable]
    internal sealed class ReturnLastWriteTupleFunc : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        /// <summary>
        /// The finished tuple; Invoke only forwards it.
        /// </summary>
        public EntryTuple value;

        internal ReturnLastWriteTupleFunc(EntryTuple value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncActivation<EntryTuple>.Success(ctxt, value);
        }
    }

    // Builds an entry with the file name and the known modification date.
    [Serializable]
    internal sealed class KnownDateEntryAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;
        /// <summary>
        /// Taken by DisposeThenLoadEntryAsync before disp() is awaited, so it reflects the file at
        /// that moment and is not read again here.
        /// </summary>
        public DateTime LastWriteTime;

        internal KnownDateEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord, DateTime lastWriteTime)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
            LastWriteTime = lastWriteTime;
        }

        /// <summary>
        /// Unlike the builders that use a null option, this one wraps the date in Some. The name is
        /// read here, after the preceding disp() step, not at construction.
        /// </summary>
        public override FSharpAsync<EntryTuple> Invoke(Unit unit)
        {
            FSharpOption<DateTime> date = FSharpOption<DateTime>.Some(LastWriteTime);
            string name = DriveLogger.warnIfTakesTooLong<string>(new FileNameGetter2(FileRecord));
            EntryTuple entry = new EntryTuple(CacheRecord, date, name);
            return AsyncPrimitives.MakeAsync<EntryTuple>(new ReturnLastWriteTupleFunc(entry));
        }
    }

    /// <summary>
    /// Used by DisposeThenLoadEntryAsync to run Tabbles_decl.disp() before KnownDateEntryAsync. Its
    /// Invoke matches the other Bind classes; only its use differs.
    /// </summary>
    [Serializable]
    internal sealed class BindDisposeThenEntry : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder;

        internal BindDisposeThenEntry(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncPrimitives.Bind<EntryTuple, Unit>(ctxt, computation, binder);
        }
    }

    // Reads the modification date, then switches to the UI thread to build the entry.
    [Serializable]
    internal sealed class DisposeThenLoadEntryAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal DisposeThenLoadEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }

        /// <summary>
        /// Order matters here. The last write time is read first, then Tabbles_decl.disp() is
        /// awaited, and only then does KnownDateEntryAsync read the name and build the tuple.
        /// Moving the date read into KnownDateEntryAsync would run it after disp() instead.
        /// </summary>
        public override FSharpAsync<EntryTuple> Invoke(Unit unit)
        {
            DateTime lastWrite = DriveLogger.warnIfTakesTooLong<DateTime>(new LastWriteTimeGetter(FileRecord));
            FSharpAsync<Unit> dispatch = Tabbles_decl.disp();
            FSharpFunc<Unit, FSharpAsync<EntryTuple>> next = new KnownDateEntryAsync(CacheRecord, FileRecord, lastWrite);
            return AsyncPrimitives.MakeAsync<EntryTuple>(new BindDisposeThenEntry(dispatch, next));
        }
    }

    /// <summary>
    /// Used by BackgroundThenEntryAsync so that Tabbles_decl.bg() completes before
    /// DisposeThenLoadEntryAsync is called with ().
    /// </summary>
    [Serializable]
    internal sealed class BindBackgroundThenEntry : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder;

        internal BindBackgroundThenEntry(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncPrimitives.Bind<EntryTuple, Unit>(ctxt, computation, binder);
        }
    }

    // Moves to a background thread before reading the file.
    [Serializable]
    internal sealed class BackgroundThenEntryAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal BackgroundThenEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }

        /// <summary>
        /// Calling this only assembles the chain. No file access happens until the returned async
        /// is started and Tabbles_decl.bg() completes.
        /// </summary>
        public override FSharpAsync<EntryTuple> Invoke(Unit unit)
        {
            FSharpAsync<Unit> background = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<EntryTuple>> next = new DisposeThenLoadEntryAsync(CacheRecord, FileRecord);
            return AsyncPrimitives.MakeAsync<EntryTuple>(new BindBackgroundThenEntry(background, next));
        }
    }

    [Serializable]
    internal sealed class ReturnFileNameTupleFunc : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public EntryTuple value;

        internal ReturnFileNameTupleFunc(EntryTuple value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncActivation<EntryTuple>.Success(ctxt, value);
        }
    }

    // Builds an entry from the file name without touching the disk.
    [Serializable]
    internal sealed class FileNameEntryAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        /// <summary>
        /// The cache record goes into the tuple unchanged. The file record is read only for its
        /// fiPath.
        /// </summary>
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal FileNameEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }

        /// <summary>
        /// Unlike FileEntryAsync, the name comes from calling Path.GetFileName directly rather than
        /// through DriveLogger.warnIfTakesTooLong, and no date is read.
        /// </summary>
        public override FSharpAsync<EntryTuple> Invoke(Unit unit)
        {
            FSharpOption<DateTime> date = null;
            string name = System.IO.Path.GetFileName(FileRecord.fiPath);
            EntryTuple entry = new EntryTuple(CacheRecord, date, name);
            return AsyncPrimitives.MakeAsync<EntryTuple>(new ReturnFileNameTupleFunc(entry));
        }
    }

    /// <summary>
    /// Same Bind pattern: computation must complete with () before binder is called, and the
    /// binder's async result flows straight to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class BindGuardedEntry : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder;

        internal BindGuardedEntry(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<EntryTuple>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncPrimitives.Bind<EntryTuple, Unit>(ctxt, computation, binder);
        }
    }

    // On error, continues with the fallback entry.
    [Serializable]
    internal sealed class ExceptionToFallbackFunc : FSharpFunc<Exception, FSharpOption<FSharpAsync<EntryTuple>>>
    {
        /// <summary>
        /// The same records given to TryWithEntryAsync, kept so the fallback entry describes the
        /// file that failed.
        /// </summary>
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal ExceptionToFallbackFunc(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }

        public override FSharpOption<FSharpAsync<EntryTuple>> Invoke(Exception x)
        {
            // This always returns Some, so every exception is handled here and none is rethrown.
            // Returning None would make TryWith rethrow it. The caught exception is passed to UnreadableFileSortEntry2
            // along with both records.
            return FSharpOption<FSharpAsync<EntryTuple>>.Some(mainSplit2.UnreadableFileSortEntry2(CacheRecord, FileRecord, x));
        }
    }

    /// <summary>
    /// Wraps computation so that an exception raised while it runs is caught by
    /// AsyncPrimitives.TryWith and handed to ExceptionToFallbackFunc. Because that handler answers
    /// Some, ctxt receives either the normal tuple or the UnreadableFileSortEntry2 result, rather
    /// than the original exception.
    /// </summary>
    [Serializable]
    internal sealed class TryWithEntryAsync : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        /// <summary>
        /// The records are held only to build the exception handler each time Invoke runs.
        /// </summary>
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;
        public FSharpAsync<EntryTuple> computation;

        internal TryWithEntryAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord, FSharpAsync<EntryTuple> computation)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            // A new handler is created per invocation, so each run of the wrapped computation gets
            // its own captured records.
            return AsyncPrimitives.TryWith<EntryTuple>(ctxt, computation, new ExceptionToFallbackFunc(CacheRecord, FileRecord));
        }
    }

    /// <summary>
    /// Completes ctxt with a tuple fixed at construction, like the other Return classes in this
    /// file.
    /// </summary>
    [Serializable]
    internal sealed class ReturnTupleContinuation : FSharpFunc<AsyncActivation<EntryTuple>, AsyncReturn>
    {
        public EntryTuple value;

        internal ReturnTupleContinuation(EntryTuple value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntryTuple> ctxt)
        {
            return AsyncActivation<EntryTuple>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class EntryFallbackAsync : FSharpFunc<Unit, FSharpAsync<EntryTuple>>
    {
        /// <summary>
        /// The constructor is the only place in this class that sets these two fields.
        /// </summary>
        public Tabbles_decl.ctInDbFormat CacheRecord;
        public Tabbles_decl.fileInDbFormat FileRecord;

        internal EntryFallbackAsync(Tabbles_decl.ctInDbFormat cacheRecord, Tabbles_decl.fileInDbFormat fileRecord)
        {
            CacheRecord = cacheRecord;
            FileRecord = fileRecord;
        }
    }
}
