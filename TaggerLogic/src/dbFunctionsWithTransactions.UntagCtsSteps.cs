/*
 * Models the outcome of untagging a folder as a small union, either a non-recursive case that
 * wraps a single-file untag result or a marker that recursive tagging has started, with its own
 * equality and debugger views. It also holds the F# function objects an untag step is assembled
 * from: builders that turn tag or content lists into DataTable rows, predicates that pick SQL
 * parameters by name, async bodies that finish at once with a fixed value, and a per-item step
 * that strips tags from a file's XML. Another object pushes the changed items onto global queues
 * for panel refresh and shell change notification. The list-walking objects all use the same
 * head/tail loop, so an empty list adds no rows and enqueues no paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using static Tabbles_decl;
using TaggerApi;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Unit = Microsoft.FSharp.Core.Unit;


public static partial class dbFunctionsWithTransactions
{

    public abstract partial class untagFolderResult : IEquatable<untagFolderResult>, IStructuralEquatable, IComparable<untagFolderResult>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Structural equality under an outside comparer: the two values must first be the same
        /// case, and only the non-recursive case compares a payload, delegating to the wrapped
        /// result's own structural Equals with the same comparer.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                untagFolderResult obj2 = obj as untagFolderResult;
                if (obj2 != null)
                {
                    // The case is reduced to a tag: 1 for the recursive-started marker, 0
                    // otherwise, so a marker never equals a non-recursive result.
                    int tag = (this is _UfRecTaggingStarted) ? 1 : 0;
                    int tag2 = (obj2 is _UfRecTaggingStarted) ? 1 : 0;
                    if (tag == tag2)
                    {
                        // Matching tags of 0 let the second value be cast to UfNonRec as well; two
                        // markers carry no data and so are always equal.
                        if (this is UfNonRec)
                        {
                            UfNonRec uFNonRec = (UfNonRec)this;
                            UfNonRec uFNonRec2 = (UfNonRec)obj2;
                            
                            untagResultSingleFile item = uFNonRec.Item;
                            
                            untagResultSingleFile item2 = uFNonRec2.Item;
                            return ((IStructuralEquatable)item).Equals(item2, comp);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality with the same case test as above, but the payloads are compared with
        /// their plain Equals instead of a supplied comparer.
        /// </summary>
        public bool Equals(untagFolderResult obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag = (this is _UfRecTaggingStarted) ? 1 : 0;
                    int tag2 = (obj is _UfRecTaggingStarted) ? 1 : 0;
                    if (tag == tag2)
                    {
                        if (this is UfNonRec)
                        {
                            UfNonRec uFNonRec = (UfNonRec)this;
                            UfNonRec uFNonRec2 = (UfNonRec)obj;
                            
                            return uFNonRec.Item.Equals(uFNonRec2.Item);
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Sealed object override that only accepts another untagFolderResult, so a null or any
        /// other type gives false before the typed Equals runs.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            untagFolderResult obj2 = obj as untagFolderResult;
            if (obj2 != null)
            {
                return Equals(obj2);
            }
            return false;
        }

        /// <summary>
        /// Non-recursive case: carries the result of untagging a single file, exposed read-only
        /// through Item.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(UntagNonRecursiveDebugView))]
        public class UfNonRec : untagFolderResult
        {
            /// <summary>
            /// Hidden from the debugger so the view shows the Item property rather than the raw
            /// field.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly untagResultSingleFile item;
            [DebuggerNonUserCode]
            internal UfNonRec(untagResultSingleFile item)
            {
                this.item = item;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public untagResultSingleFile Item
            {
                [DebuggerNonUserCode]
                  get
                {
                    return item;
                }
            }
        }

        /// <summary>
        /// Payload-free case marking that recursive tagging has begun; all instances compare equal
        /// to each other.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [DebuggerTypeProxy(typeof(RecursiveTaggingStartedDebugView))]
        [SpecialName]
        internal class _UfRecTaggingStarted : untagFolderResult
        {
            [DebuggerNonUserCode]
            internal _UfRecTaggingStarted()
            {
            }
        }

        /// <summary>
        /// Debugger proxy for the non-recursive case that surfaces only the wrapped single-file
        /// result.
        /// </summary>
        [SpecialName]
        internal class UntagNonRecursiveDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal UfNonRec _obj;
            [DebuggerNonUserCode]
            public UntagNonRecursiveDebugView(UfNonRec obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public untagResultSingleFile Item
            {
                [DebuggerNonUserCode]
                  get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the marker case; it shows nothing because the marker has no fields.
        /// </summary>
        [SpecialName]
        internal class RecursiveTaggingStartedDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal _UfRecTaggingStarted _obj;
            [DebuggerNonUserCode]
            public RecursiveTaggingStartedDebugView(_UfRecTaggingStarted obj)
            {
                _obj = obj;
            }
        }
    }


    /// <summary>
    /// Function that fills a DataTable with the tags to remove, each wrapped as a physical tabble
    /// set, for handing to SQL Server.
    /// </summary>
    [Serializable]
    internal sealed class TagRowsBuilder : FSharpFunc<DataTable, Unit>
    {
        public FSharpList<phTag> tagsToRemove;
        [DebuggerNonUserCode]
        internal TagRowsBuilder(FSharpList<phTag> tagsToRemove)
        {
            this.tagsToRemove = tagsToRemove;
        }
        public override Unit Invoke(DataTable dt)
        {
            // Columns are added before any row, because each row array must match this column
            // layout.
            sqlServerInterop.datatableAddColumnsForLogicalTabble(dt);
            // Running index written into each row, starting at 0: tags [a; b] give rows (0, a) and
            // (1, b).
            int num = 0;
            FSharpList<phTag> fSharpList = tagsToRemove;
            // An F# list ends in a node whose TailOrNull is null, so the loop stops on that node
            // and an empty list adds no rows.
            FSharpList<phTag> fSharpList2 = fSharpList.TailOrNull;
            while (fSharpList2 != null)
            {
                phTag tag = fSharpList.HeadOrDefault;
                int ak = num;
                // Each tag is wrapped as a one-tag physical tabble so the row matches the
                // logical-tabble column layout added above.
                phTabble tabble = phTabble.NewPts(physicalTabbleSet.NewPtsTag(tag));
                var row = dt.Rows.Add(sqlServerInterop.objArrOfAk(ak, tabble));
                num++;
                fSharpList = fSharpList2;
                fSharpList2 = fSharpList.TailOrNull;
            }
            // F# unit is represented as null, so this is the normal return and not an error.
            return null;
        }
    }

    /// <summary>
    /// Same pattern as TagRowsBuilder but for content items: adds the content column set, then one
    /// row per item numbered from 0 in list order.
    /// </summary>
    [Serializable]
    internal sealed class CtRowsBuilder : FSharpFunc<DataTable, Unit>
    {
        public FSharpList<ctInDbFormat> cts;
        [DebuggerNonUserCode]
        internal CtRowsBuilder(FSharpList<ctInDbFormat> cts)
        {
            this.cts = cts;
        }
        public override Unit Invoke(DataTable dt)
        {
            sqlServerInterop.datatableAddColumnsForCt(dt);
            int num = 0;
            FSharpList<ctInDbFormat> fSharpList = cts;
            FSharpList<ctInDbFormat> fSharpList2 = fSharpList.TailOrNull;
            while (fSharpList2 != null)
            {
                ctInDbFormat ctInDbFormat = fSharpList.HeadOrDefault;
                int ak = num;
                var row = dt.Rows.Add(sqlServerInterop.objArrOfCt(ak, ctInDbFormat));
                num++;
                fSharpList = fSharpList2;
                fSharpList2 = fSharpList.TailOrNull;
            }
            return null;
        }
    }


    [Serializable]
    internal sealed class NoAuthParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        [DebuggerNonUserCode]
        internal NoAuthParamMatcher()
        {
        }
        public override bool Invoke(SqlParameter pa)
        {
            return ((DbParameter)pa).ParameterName == "@noAuth";
        }
        internal static readonly NoAuthParamMatcher Instance = new NoAuthParamMatcher();
    }
    [Serializable]
    internal sealed class ErrorParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        [DebuggerNonUserCode]
        internal ErrorParamMatcher()
        {
        }
        public override bool Invoke(SqlParameter pa)
        {
            return ((DbParameter)pa).ParameterName == "@error";
        }
        internal static readonly ErrorParamMatcher Instance = new ErrorParamMatcher();
    }
    [Serializable]
    internal sealed class NoPermissionParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        [DebuggerNonUserCode]
        internal NoPermissionParamMatcher()
        {
        }
        public override bool Invoke(SqlParameter pa)
        {
            return ((DbParameter)pa).ParameterName == "@tagWithNoPermission";
        }
        internal static readonly NoPermissionParamMatcher Instance = new NoPermissionParamMatcher();
    }
    /// <summary>
    /// Async body that completes at once by passing the stored untag result to the continuation;
    /// nothing is awaited.
    /// </summary>
    [Serializable]
    internal sealed class NoPermissionUntagResult : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public untagResultSingleFile value;
        [DebuggerNonUserCode]
        internal NoPermissionUntagResult(untagResultSingleFile value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncActivation<untagResultSingleFile>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Same immediate completion as NoPermissionUntagResult with its own stored result, so the two
    /// are interchangeable in behaviour.
    /// </summary>
    [Serializable]
    internal sealed class GeneralNoPermissionResult : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public untagResultSingleFile value;
        [DebuggerNonUserCode]
        internal GeneralNoPermissionResult(untagResultSingleFile value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncActivation<untagResultSingleFile>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Side-effect step run after the untag that tells the UI and the shell which content items
    /// lost tags.
    /// </summary>
    [Serializable]
    internal sealed class EnqueueCtUpdatesAndNotifications : FSharpFunc<Unit, Unit>
    {
        public FSharpList<ctInDbFormat> ctsWhichDecreasedTags;
        [DebuggerNonUserCode]
        internal EnqueueCtUpdatesAndNotifications(FSharpList<ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }
        public override Unit Invoke(Unit unitVar0)
        {
            // One update entry carrying the whole list and the current local time is queued even
            // when the list is empty.
            Misc.operationUpdateTagsOfCts t = new Misc.operationUpdateTagsOfCts(ctsWhichDecreasedTags, DateTime.Now);
            Misc.gCtsToUpdateInFpanelsBecauseTheyChangedTabbles.Enqueue(t);
            FSharpList<ctInDbFormat> fSharpList = ctsWhichDecreasedTags;
            FSharpList<ctInDbFormat> fSharpList2 = fSharpList.TailOrNull;
            while (fSharpList2 != null)
            {
                ctInDbFormat ctInDbFormat = fSharpList.HeadOrDefault;
                // Only file items are queued for shell change notification; the path of each file
                // is enqueued in list order, and other kinds are skipped.
                if (ctInDbFormat is ctInDbFormat.CtFile)
                {
                    ctInDbFormat.CtFile ctFile = (ctInDbFormat.CtFile)ctInDbFormat;
                    fileInDbFormat item = ctFile.Item;
                    Misc.gFilesToCallShChangeNotifyFlushEvery3Secs.Enqueue(item.fiPath);
                }
                fSharpList = fSharpList2;
                fSharpList2 = fSharpList.TailOrNull;
            }
            return null;
        }
    }
    [Serializable]
    internal sealed partial class XmlTagRemover : FSharpFunc<XElement, Unit>
    {
        /// <summary>
        /// Tags handed to the XML edit that CtXmlTagUpdater runs against a file's path.
        /// </summary>
        public FSharpList<phTag> tagsToRemove;
        [DebuggerNonUserCode]
        internal XmlTagRemover(FSharpList<phTag> tagsToRemove)
        {
            this.tagsToRemove = tagsToRemove;
        }
    }
    /// <summary>
    /// Async body that completes immediately with unit (null), used as the tail of a bound
    /// computation.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncReturn()
        {
        }
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
        internal static readonly UnitAsyncReturn Instance = new UnitAsyncReturn();
    }
    /// <summary>
    /// Ignores its unit argument and returns a new async that finishes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitAsyncFactory()
        {
        }
        public override FSharpAsync<Unit> Invoke(Unit _arg5)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitAsyncReturn.Instance);
        }
        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
    }
    /// <summary>
    /// Async body that runs computation and then continues with binder's async, through the F#
    /// async Bind primitive.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal AsyncBindUnit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Per-item step that removes the given tags from a file's XML data, resolved against
    /// sharedFolder.
    /// </summary>
    [Serializable]
    internal sealed class CtXmlTagUpdater : FSharpFunc<ctInDbFormat, FSharpAsync<Unit>>
    {
        public FSharpList<phTag> tagsToRemove;
        public string sharedFolder;
        [DebuggerNonUserCode]
        internal CtXmlTagUpdater(FSharpList<phTag> tagsToRemove, string sharedFolder)
        {
            this.tagsToRemove = tagsToRemove;
            this.sharedFolder = sharedFolder;
        }
        public override FSharpAsync<Unit> Invoke(ctInDbFormat ct)
        {
            ctInDbFormat ctInDbFormat = ct;
            // URLs and anything else that is not a file yield the builder's Zero, an async that
            // does nothing and returns unit.
            if (ctInDbFormat is ctInDbFormat.CtUrl || !(ctInDbFormat is ctInDbFormat.CtFile))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            ctInDbFormat.CtFile ctFile = (ctInDbFormat.CtFile)ct;
            fileInDbFormat item = ctFile.Item;
            XmlTagRemover f = new XmlTagRemover(tagsToRemove);
            // The XML edit for this file's path; it is only described here and runs when the
            // returned async is started.
            FSharpAsync<Unit> computation = MiscBeforeDb.doSomethingWithXml(f, item.fiPath, sharedFolder);
            FSharpFunc<Unit, FSharpAsync<Unit>> binder = UnitAsyncFactory.Instance;
            // The edit is bound to a unit-returning continuation, so the step's result is just
            // completion of the XML edit.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindUnit(computation, binder));
        }
    }

    [Serializable]
    internal sealed partial class PluginUpdateClosure : FSharpFunc<IPlugin, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Tags, all content items and the subset whose tags decreased are captured together for
        /// the per-plugin update.
        /// </summary>
        public FSharpList<phTag> tagsToRemove;
        public FSharpList<ctInDbFormat> cts;
        public FSharpList<ctInDbFormat> ctsWhichDecreasedTags;
        [DebuggerNonUserCode]
        internal PluginUpdateClosure(FSharpList<phTag> tagsToRemove, FSharpList<ctInDbFormat> cts, FSharpList<ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.tagsToRemove = tagsToRemove;
            this.cts = cts;
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }
    }

    [Serializable]
    internal sealed partial class EmailTagRemovalClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the tags to remove together with the email items they are removed from.
        /// </summary>
        public FSharpList<phTag> tagsToRemove;
        public FSharpList<logicalGeneric> emails;
        [DebuggerNonUserCode]
        internal EmailTagRemovalClosure(FSharpList<phTag> tagsToRemove, FSharpList<logicalGeneric> emails)
        {
            this.tagsToRemove = tagsToRemove;
            this.emails = emails;
        }
    }
    /// <summary>
    /// Async body that completes at once with the stored untag result, here the success result
    /// built by UntagOkAsyncFactory.
    /// </summary>
    [Serializable]
    internal sealed class UntagResultSuccessC : FSharpFunc<AsyncActivation<untagResultSingleFile>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public untagResultSingleFile value;
        [DebuggerNonUserCode]
        internal UntagResultSuccessC(untagResultSingleFile value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<untagResultSingleFile> ctxt)
        {
            return AsyncActivation<untagResultSingleFile>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Builds the success outcome of an untag; the list of items whose tags decreased becomes the
    /// payload of UrOk.
    /// </summary>
    [Serializable]
    internal sealed class UntagOkAsyncFactory : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        public FSharpList<ctInDbFormat> ctsWhichDecreasedTags;
        [DebuggerNonUserCode]
        internal UntagOkAsyncFactory(FSharpList<ctInDbFormat> ctsWhichDecreasedTags)
        {
            this.ctsWhichDecreasedTags = ctsWhichDecreasedTags;
        }
        public override FSharpAsync<untagResultSingleFile> Invoke(Unit unitVar)
        {
            // The result is created on each call, so every invocation returns a new async carrying
            // the same list.
            untagResultSingleFile value = untagResultSingleFile.NewUrOk(ctsWhichDecreasedTags);
            return AsyncPrimitives.MakeAsync<untagResultSingleFile>(new UntagResultSuccessC(value));
        }
    }
    [Serializable]
    internal sealed partial class ResultThunk : FSharpFunc<Unit, FSharpAsync<untagResultSingleFile>>
    {
        /// <summary>
        /// Computation captured for later use, kept hidden from the debugger view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<untagResultSingleFile> computation2;
        [DebuggerNonUserCode]
        internal ResultThunk(FSharpAsync<untagResultSingleFile> computation2)
        {
            this.computation2 = computation2;
        }
    }
}
