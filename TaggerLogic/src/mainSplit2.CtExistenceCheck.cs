/*
 * Builds the async steps that turn a ct record into a tuple of that record, an optional DateTime
 * and a text label, choosing the step by what the record points at. For file records,
 * DirectoryCheckHandler gets a bool: directories branch on it directly, while other paths run
 * DriveLogger.fileExists and pass its bool to FileExistsHandler. When the item exists, the
 * follow-up work is delayed and handed to a try-with style continuation; when it does not,
 * Tabbles_decl.disp runs first and a fallback closure builds the tuple with no DateTime. URL and
 * generic records skip every check and pair the record with their description. Each binder class
 * runs one async computation and feeds its result to the next closure through
 * AsyncPrimitives.Bind, and each success class ends the activation with a tuple fixed at
 * construction.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainSplit2
{
    internal sealed partial class EntryFallbackAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        /// <summary>
        /// Ignores the unit argument and completes with (CacheRecord, None, file name).
        /// Path.GetFileName keeps only the last path segment, so a path such as C:\docs\a.txt gives
        /// "a.txt" as the label.
        /// </summary>
        public override FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(Microsoft.FSharp.Core.Unit _arg12)
        {
            // A null FSharpOption is how F# represents None, so on this path the tuple never
            // carries a DateTime.
            FSharpOption<DateTime> fSharpOption = null;
            string fileName = Path.GetFileName(FileRecord.fiPath);
            Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> tuple = new Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>(CacheRecord, fSharpOption, fileName);
            // MakeAsync only wraps the continuation, so the tuple is delivered when the returned
            // async is started, not when Invoke is called.
            return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new ReturnTupleContinuation(tuple));
        }
    }

    /// <summary>
    /// Sequences a unit computation before a result step: Bind starts computation under ctxt and,
    /// once it succeeds, calls binder and continues with the async that binder returns. If
    /// computation fails or is cancelled, ctxt carries that outcome and binder is not called.
    /// </summary>
    [Serializable]
    internal sealed class BindContinuation : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder;

        [DebuggerNonUserCode]
        internal BindContinuation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Holds no state of its own beyond the two fields, so one instance can be run more than
        /// once, each time with the activation it is given.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation for the file-existence check made in DirectoryCheckHandler for records that are
    /// not directories; it receives the bool from DriveLogger.fileExists.
    /// </summary>
    [Serializable]
    internal sealed class FileExistsHandler : FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        /// <summary>
        /// Passed on unchanged, together with FileRecord, to whichever closure handles the chosen
        /// branch.
        /// </summary>
        public Tabbles_decl.ctInDbFormat TableRecord;

        public Tabbles_decl.fileInDbFormat FileRecord;

        [DebuggerNonUserCode]
        internal FileExistsHandler(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.fileInDbFormat fi)
        {
            this.TableRecord = ct;
            this.FileRecord = fi;
        }

        public override FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(bool filesi)
        {
            // True means the file was found. The work is wrapped in Delay so
            // BackgroundThenEntryAsync is only built and run when the returned async starts, and
            // TryWithEntryAsync receives that delayed computation along with both records.
            if (filesi)
            {
                FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new BackgroundThenEntryAsync(TableRecord, FileRecord));
                return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new TryWithEntryAsync(TableRecord, FileRecord, computation));
            }

            // File not found: disp runs first, and only after it completes does EntryFallbackAsync
            // produce the tuple, whose DateTime is None and whose label is the file name.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Tabbles_decl.disp();
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder = new EntryFallbackAsync(TableRecord, FileRecord);
            return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new BindContinuation(computation2, binder));
        }
    }

    /// <summary>
    /// Bind stage that joins DriveLogger.fileExists to FileExistsHandler, so the handler sees the
    /// bool only after the check has finished.
    /// </summary>
    [Serializable]
    internal sealed class FileExistsBinder : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder;

        [DebuggerNonUserCode]
        internal FileExistsBinder(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            // Delegates to Bind with the stored pair; the existence check is not started until
            // this activation is invoked.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Picks one of three paths from FileRecord.fiIsDir and the incoming bool: existing directory,
    /// missing directory, or any non-directory, which triggers its own file check.
    /// </summary>
    [Serializable]
    internal sealed class DirectoryCheckHandler : FSharpFunc<bool, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        public Tabbles_decl.ctInDbFormat TableRecord;

        public Tabbles_decl.fileInDbFormat FileRecord;

        [DebuggerNonUserCode]
        internal DirectoryCheckHandler(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.fileInDbFormat fi)
        {
            this.TableRecord = ct;
            this.FileRecord = fi;
        }

        public override FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(bool diresi)
        {
            // The incoming bool is consulted only for directories. For example, with fiIsDir false
            // and diresi true, control still falls through to the DriveLogger.fileExists check
            // below, and diresi is discarded.
            if (FileRecord.fiIsDir)
            {
                if (diresi)
                {
                    // Existing directory: FileInfoAsync is delayed so it runs only when the outer
                    // async starts, then passed with both records to TryWithFileInfo.
                    FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> computation = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new FileInfoAsync(TableRecord, FileRecord));
                    return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new TryWithFileInfo(TableRecord, FileRecord, computation));
                }

                // Missing directory: mirrors the missing-file path, running disp before
                // FileEntryAsync, sequenced through BindUnitThenEntry.
                FSharpAsync<Microsoft.FSharp.Core.Unit> computation2 = Tabbles_decl.disp();
                FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder = new FileEntryAsync(TableRecord, FileRecord);
                return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new BindUnitThenEntry(computation2, binder));
            }

            // Non-directory record: a fresh existence check on fiPath replaces the incoming bool,
            // and FileExistsHandler decides the next step from its result.
            FSharpAsync<bool> computation3 = DriveLogger.fileExists(FileRecord.fiPath);
            FSharpFunc<bool, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder2 = new FileExistsHandler(TableRecord, FileRecord);
            return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new FileExistsBinder(computation3, binder2));
        }
    }

    /// <summary>
    /// Same shape as FileExistsBinder: runs a bool computation, then passes that bool to binder,
    /// which supplies the async producing the final tuple.
    /// </summary>
    [Serializable]
    internal sealed class BoolBinder : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<bool, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder;

        [DebuggerNonUserCode]
        internal BoolBinder(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Completes the activation at once with the tuple stored at construction; UrlEntryBuilder uses
    /// it, and no further async step runs after it.
    /// </summary>
    [Serializable]
    internal sealed class ValueSuccess : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> value;

        [DebuggerNonUserCode]
        internal ValueSuccess(Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            // Success hands value straight to the activation's success continuation, so whatever
            // the caller bound after this async receives this exact tuple instance.
            return AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Result step for URL records: no existence check is made, and the tuple is (TableRecord,
    /// None, luDesc).
    /// </summary>
    [Serializable]
    internal sealed class UrlEntryBuilder : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        public Tabbles_decl.ctInDbFormat TableRecord;

        public Tabbles_decl.logicalUrl UrlRecord;

        [DebuggerNonUserCode]
        internal UrlEntryBuilder(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.logicalUrl u)
        {
            this.TableRecord = ct;
            this.UrlRecord = u;
        }

        public override FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(Microsoft.FSharp.Core.Unit _arg13)
        {
            // None again, since a URL record gives no DateTime here; only the description differs
            // from the file fallback.
            FSharpOption<DateTime> fSharpOption = null;
            string luDesc = UrlRecord.luDesc;
            Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> tuple = new Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>(TableRecord, fSharpOption, luDesc);
            return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new ValueSuccess(tuple));
        }
    }

    /// <summary>
    /// Unit-then-result bind with the same behaviour as BindContinuation and UnitBinder: the binder
    /// runs only after computation completes successfully.
    /// </summary>
    [Serializable]
    internal sealed class UnitBindContinuation2 : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder;

        [DebuggerNonUserCode]
        internal UnitBindContinuation2(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Same behaviour as ValueSuccess, used by GenericEntryBuilder to end its async with a tuple
    /// fixed at construction.
    /// </summary>
    [Serializable]
    internal sealed class ResultSuccess : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> value;

        [DebuggerNonUserCode]
        internal ResultSuccess(Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            return AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Result step for generic records: like UrlEntryBuilder, it skips all checks and returns
    /// (TableRecord, None, lgDesc).
    /// </summary>
    [Serializable]
    internal sealed class GenericEntryBuilder : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        public Tabbles_decl.ctInDbFormat TableRecord;

        public Tabbles_decl.logicalGeneric GenericRecord;

        [DebuggerNonUserCode]
        internal GenericEntryBuilder(Tabbles_decl.ctInDbFormat ct, Tabbles_decl.logicalGeneric g)
        {
            this.TableRecord = ct;
            this.GenericRecord = g;
        }

        public override FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> Invoke(Microsoft.FSharp.Core.Unit _arg14)
        {
            FSharpOption<DateTime> fSharpOption = null;
            // The label comes straight from lgDesc, so whatever description the record holds,
            // including an empty one, is passed through unchanged.
            string lgDesc = GenericRecord.lgDesc;
            Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string> tuple = new Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>(TableRecord, fSharpOption, lgDesc);
            return AsyncPrimitives.MakeAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>(new ResultSuccess(tuple));
        }
    }

    /// <summary>
    /// Another unit-then-result bind; Bind starts computation under ctxt and passes its unit result
    /// to binder, whose async then finishes the activation.
    /// </summary>
    [Serializable]
    internal sealed class UnitBinder : FSharpFunc<AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder;

        [DebuggerNonUserCode]
        internal UnitBinder(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Tabbles_decl.ctInDbFormat, FSharpOption<DateTime>, string>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class CheckCtAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Tuple<Tabbles_decl.ctInDbFormat, Microsoft.FSharp.Core.FSharpOption<DateTime>, string>>>
    {
        /// <summary>
        /// The ct record this closure was created for, captured at construction so the async work
        /// can read it later when the returned async runs.
        /// </summary>
        public Tabbles_decl.ctInDbFormat Entry;

        [DebuggerNonUserCode]
        internal CheckCtAsync(Tabbles_decl.ctInDbFormat ct)
        {
            this.Entry = ct;
        }
    }
}
