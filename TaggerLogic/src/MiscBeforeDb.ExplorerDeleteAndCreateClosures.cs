/*
 * Implements the steps of async workflows, as FSharpFunc subclasses, for file operations that
 * Explorer integration reports as XML. ExplorerFileOperation checks the root element and its type
 * attribute, drops some types as no-ops, and passes the rest to applyExplorerOperation.
 * ParseFileEntry turns one XML entry into an optional fileInDbFormat. DeleteFilesBatch sends a
 * non-empty batch to the database deletion, and RunPathInCriticalSection queues a created event
 * for one path. The Bind and Sequence classes chain a first async to a binder through
 * AsyncPrimitives.Bind, while the success continuations and Zero results end a chain with unit or
 * a fixed value.
 */
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using static Tabbles_decl;

public static partial class MiscBeforeDb
{
    internal sealed partial class ParseFileEntry : FSharpFunc<Unit, FSharpAsync<FSharpOption<fileInDbFormat>>>
    {
        /// <summary>
        /// Reads the is_dir, path and hResult attributes of Element. It returns an async that
        /// yields Some entry only when hResult matches neither special value tested below and the
        /// path is not ignored; every other case yields None. Each attribute is dereferenced
        /// directly, so all three must be present on Element.
        /// </summary>
        public override FSharpAsync<FSharpOption<fileInDbFormat>> Invoke(Unit unitVar)
        {
            // The lowercase comparison makes "True" and "TRUE" both mean a directory; any other
            // text, including an empty value, means a file.
            bool isDirectory = string.Equals(Element.Attribute(XName.Get("is_dir")).Value.ToString().ToLowerInvariant(), "true");
            string path = Element.Attribute(XName.Get("path")).Value.ToString();
            string hResult_orig = Element.Attribute(XName.Get("hResult")).Value.ToString();
            // This is an exact, ordinal string match, so the same number written with different
            // formatting would not count as handled.
            bool isFileHandledCorrectly = string.Equals(hResult_orig, "-2144927744");
            bool isFileDuplicated;
            // sourcL is searched only for this hResult value. isFileDuplicated becomes true when
            // any element there satisfies MatchFailedPath for this path, and that drops the entry.
            if (string.Equals(hResult_orig, "2555915"))
            {
                isFileDuplicated = SeqModule.Exists((FSharpFunc<XElement, bool>)new MatchFailedPath(path), sourcL);
            }
            else
            {
                isFileDuplicated = false;
            }
            FSharpOption<fileInDbFormat> result;
            // Both flags must be false to go on. For example, hResult "0" skips the search (not
            // duplicated) and is not the handled value, so the entry reaches the ignore-list test.
            if (!isFileDuplicated && !isFileHandledCorrectly)
            {
                if (!Misc.pathMustBeIgnoredByExplorerIntegration(path))
                {
                    // The record pairs the path with the local machine name and
                    // UserInfo.udOrganization, taken when this closure runs.
                    fileInDbFormat value = new fileInDbFormat(path, Environment.MachineName, UserInfo.udOrganization, isDirectory);
                    result = FSharpOption<fileInDbFormat>.Some(value);
                    FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn> createMethod2 = new OptionFileAsyncOne(result);
                    return AsyncPrimitives.MakeAsync<FSharpOption<fileInDbFormat>>(createMethod2);
                }
                // F# represents None as null, so ignored paths yield an empty option rather than
                // an entry.
                result = null;
                FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn> createMethod = new OptionFileAsyncTwo(result);
                return AsyncPrimitives.MakeAsync<FSharpOption<fileInDbFormat>>(createMethod);
            }
            // Handled or duplicated entries also end as None, which keeps them out of any later
            // batch.
            result = null;
            FSharpFunc<AsyncActivation<FSharpOption<fileInDbFormat>>, AsyncReturn> createMethod3 = new OptionFileAsyncThree(result);
            return AsyncPrimitives.MakeAsync<FSharpOption<fileInDbFormat>>(createMethod3);
        }
    }

    [Serializable]
    internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The class holds no state, so one shared instance serves every chain.
        /// </summary>
        internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();

        [DebuggerNonUserCode]
        internal UnitSuccessContinuation()
        {
        }

        /// <summary>
        /// Completes the activation at once with unit, which ends a chain without further work.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }
    }

    [Serializable]
    internal sealed class ReturnCompletedUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnCompletedUnit Instance = new ReturnCompletedUnit();

        [DebuggerNonUserCode]
        internal ReturnCompletedUnit()
        {
        }

        /// <summary>
        /// Ignores its input and returns an async that just succeeds. It is used as the tail after
        /// the database deletion.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg6)
        {
            return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)MiscBeforeDb.UnitSuccessContinuation.Instance);
        }
    }

    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs computation first, then feeds its unit result to binder. The activation completes
        /// with whatever async binder returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DeleteFilesBatch : FSharpFunc<FSharpList<FSharpOption<fileInDbFormat>>, FSharpAsync<Unit>>
    {
        internal static readonly DeleteFilesBatch Instance = new DeleteFilesBatch();

        [DebuggerNonUserCode]
        internal DeleteFilesBatch()
        {
        }

        /// <summary>
        /// Handles one batch of parsed entries, turning the option list into a plain list through
        /// Tabbles_decl.selsom before deciding whether to touch the database.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpList<FSharpOption<fileInDbFormat>> cts)
        {
            FSharpList<fileInDbFormat> fSharpList = Tabbles_decl.selsom(cts);
            // An empty F# list has a null TailOrNull, so this tests for an empty list. In that
            // case deleteFilesPart2UpdateDb is never called and a no-op async is returned.
            if ((object)fSharpList.TailOrNull == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The deletion runs first; binding it to ReturnCompletedUnit makes the whole step
            // finish with unit only after the deletion completes.
            FSharpAsync<Unit> computation = Misc.deleteFilesPart2UpdateDb(fSharpList);
            FSharpFunc<Unit, FSharpAsync<Unit>> part = ReturnCompletedUnit.Instance;
            return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindUnitAsync(computation, part));
        }
    }

    [Serializable]
    internal sealed class BindFileListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<FSharpOption<fileInDbFormat>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindFileListAsync(FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>> computation, FSharpFunc<FSharpList<FSharpOption<fileInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Awaits the list-producing computation and passes the whole list to binder. The binder
        /// type matches DeleteFilesBatch, so parsing and deletion can be chained this way.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class EnqueueCreatedEvent : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The path carried into the queued event; it is set once at construction.
        /// </summary>
        public string path;

        [DebuggerNonUserCode]
        internal EnqueueCreatedEvent(string path)
        {
            this.path = path;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // DateTime.Now is read when Invoke runs, not when the closure is built, so the
            // timestamp reflects the moment of enqueueing in local time.
            gFileSystemWatcherEventQueue.Enqueue(fileSystemWatcherEvent.NewFsweCreated(path, DateTime.Now));
            return null;
        }
    }

    [Serializable]
    internal sealed class UnitSuccessContinuationSecond : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessContinuationSecond Instance = new UnitSuccessContinuationSecond();

        [DebuggerNonUserCode]
        internal UnitSuccessContinuationSecond()
        {
        }

        /// <summary>
        /// Same completion as UnitSuccessContinuation, used by the created-event chain.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }
    }

    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitAsync Instance = new ReturnUnitAsync();

        [DebuggerNonUserCode]
        internal ReturnUnitAsync()
        {
        }

        /// <summary>
        /// Ignores its input and ends the created-event chain with unit once the critSec step has
        /// finished.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)MiscBeforeDb.UnitSuccessContinuationSecond.Instance);
        }
    }

    [Serializable]
    internal sealed class BindUnitThenUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindUnitThenUnitAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class RunPathInCriticalSection : FSharpFunc<XElement, FSharpAsync<Unit>>
    {
        internal static readonly RunPathInCriticalSection Instance = new RunPathInCriticalSection();

        [DebuggerNonUserCode]
        internal RunPathInCriticalSection()
        {
        }

        /// <summary>
        /// Requires s to have a path attribute. The enqueue closure is handed to
        /// Tabbles_decl.critSec, and the resulting async is bound to ReturnUnitAsync, so the caller
        /// gets unit only after the enqueue step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(XElement s)
        {
            string path = s.Attribute(XName.Get("path")).Value.ToString();
            FSharpAsync<Unit> computation = Tabbles_decl.critSec((FSharpFunc<Unit, Unit>)new MiscBeforeDb.EnqueueCreatedEvent(path));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = ReturnUnitAsync.Instance;
            return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindUnitThenUnitAsync(computation, part));
        }
    }

    [Serializable]
    internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly EmptyAsync Instance = new EmptyAsync();

        [DebuggerNonUserCode]
        internal EmptyAsync()
        {
        }

        /// <summary>
        /// Each call builds a fresh no-op async from the default builder.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    [Serializable]
    internal sealed class ConstantUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ConstantUnitAsync(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Returns the stored async itself, so every call hands out the same instance that was
        /// given at construction.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
        [DebuggerNonUserCode]
        internal SequenceUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Runs compution1 to completion, then continues with the async that part2 produces
            // from its unit result.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
    [Serializable]
    internal sealed class ExplorerFileOperation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The XML message received from Explorer; only its root element is examined.
        /// </summary>
        public XDocument Document;

        [DebuggerNonUserCode]
        internal ExplorerFileOperation(XDocument xdoc)
        {
            this.Document = xdoc;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // getUid runs before any validation, so it is called even for messages that are later
            // rejected.
            userData userData = Misc.getUid();
            XElement xml_expl = Document.Root;
            // Only a root whose local name is exactly "operation" is processed. The comparison is
            // case-sensitive, and because LocalName is used, any namespace is ignored.
            if (!string.Equals(xml_expl.Name.LocalName, "operation"))
            {
                LogExplorerParseError("root element name not recognized.");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // The full XML text is logged before the type attribute is read, so rejected messages
            // still appear in the log.
            myLog.logPrint("msg from explorer file operation: " + xml_expl.ToString(), null, false);
            XAttribute xAttribute = xml_expl.Attribute(XName.Get("type"));
            // A missing type attribute leaves operation null, which the next test catches. An
            // empty attribute value is not null and passes through.
            string operation = xAttribute == null ? null : xAttribute.Value.ToString();
            if (string.Equals(operation, null))
            {
                LogExplorerParseError("type attribute missing");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // A query message is logged and skipped as a no-op.
            if (string.Equals(operation, "query"))
            {
                myLog.logPrint("explorer interop: skipped query element after dana's new change", null, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // A copy message yields a no-op without logging anything further.
            if (string.Equals(operation, "copy"))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Every other type value, including unknown ones, goes to applyExplorerOperation
            // together with the user data, the root element and a null last argument.
            return applyExplorerOperation(userData, xml_expl, operation, null);
        }
    }

    [Serializable]
    internal sealed class SucceedWithPair : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<FSharpOption<string>, FSharpOption<string>> value;

        [DebuggerNonUserCode]
        internal SucceedWithPair(Tuple<FSharpOption<string>, FSharpOption<string>> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the activation with the tuple captured at construction.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
        {
            return AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class EmptyPairAsync : FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>>
    {
        internal static readonly EmptyPairAsync Instance = new EmptyPairAsync();

        [DebuggerNonUserCode]
        internal EmptyPairAsync()
        {
        }

        public override FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>> Invoke(Unit _arg2)
        {
            // Both options are null, which F# treats as None, so the pair carries no values.
            FSharpOption<string> first = null;
            FSharpOption<string> second = null;
            return AsyncPrimitives.MakeAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>((FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>)new MiscBeforeDb.SucceedWithPair(new Tuple<FSharpOption<string>, FSharpOption<string>>(first, second)));
        }
    }

    [Serializable]
    internal sealed class BindPairAsync : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder;

        [DebuggerNonUserCode]
        internal BindPairAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<FSharpOption<string>, FSharpOption<string>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the unit computation first, then binder produces the async whose pair completes the
        /// activation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class FormatWriteTime : FSharpFunc<Unit, string>
    {
        /// <summary>
        /// now is fixed at construction, so every call compares against that same moment.
        /// </summary>
        public DateTime now;
        public DirectoryInfo dinfo;
        [DebuggerNonUserCode]
        internal FormatWriteTime(DateTime now, DirectoryInfo dinfo)
        {
            this.now = now;
            this.dinfo = dinfo;
        }

        /// <summary>
        /// Year, month and day are compared separately, so the write time counts as today only on
        /// the same calendar date as now. A write exactly one year earlier differs in Year and
        /// shows as a date. Both outputs use the current culture's short formats.
        /// </summary>
        public override string Invoke(Unit unitVar0)
        {
            DateTime lastWriteTime = dinfo.LastWriteTime;
            if (lastWriteTime.Year == now.Year && lastWriteTime.Day == now.Day && lastWriteTime.Month == now.Month)
            {
                return lastWriteTime.ToShortTimeString();
            }
            return lastWriteTime.ToShortDateString();
        }
    }

    [Serializable]
    internal sealed partial class PairHolder : FSharpFunc<AsyncActivation<Tuple<FSharpOption<string>, FSharpOption<string>>>, AsyncReturn>
    {
        /// <summary>
        /// The pair of optional strings held for a later completion; it is set once in the
        /// constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<FSharpOption<string>, FSharpOption<string>> value;

        [DebuggerNonUserCode]
        internal PairHolder(Tuple<FSharpOption<string>, FSharpOption<string>> value)
        {
            this.value = value;
        }
    }
}
