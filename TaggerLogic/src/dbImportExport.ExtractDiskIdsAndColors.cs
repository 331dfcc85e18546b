/*
 * Builds F# async workflows, as hand-written FSharpFunc closures, that pull the list of file
 * entries out of an exported XML tree and that create colours in the database while mapping old
 * colour keys to new ids. On the disk-id path, ExtractDiskIdsZippedWorker reads a possibly zipped
 * XML file and turns read failures into error results. On success, extractDiskIdsFromXml yields a
 * list that FileListToOkResult wraps as an ok result. ExtractDiskIdsWorker picks a string
 * transform from the root's encrypted attribute and defers to FileTreeSource, which parses each
 * file element as its own async task. On the colour path, ColorCreationRunner leads through
 * ColorCreationWithDb and ColorCreationStep to ColorCreateAsync, and ColorIndexMapper takes a new
 * colour id and records it. Each Bind class runs its computation and feeds the result to its
 * binder, and each result class completes at once with a stored value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Db;

public static partial class dbImportExport
{
    internal sealed partial class FileTreeSource : FSharpFunc<Unit, FSharpAsync<FSharpList<fileDaXmlTabbles3>>>
    {
        /// <summary>
        /// Runs only when the delayed workflow starts, so the XML is read at that point and not
        /// when the closure is built. If the root has no files element, the result is an empty list
        /// rather than an error.
        /// </summary>
        public override FSharpAsync<FSharpList<fileDaXmlTabbles3>> Invoke(Unit unitVar)
        {
            XElement files = root.Element(XName.Get("files"));
            if ((files == (XElement)null))
            {
                FSharpList<fileDaXmlTabbles3> empty = FSharpList<fileDaXmlTabbles3>.Empty;
                return AsyncPrimitives.MakeAsync(new SuccessfulFileListAsync(empty));
            }
            // Every file child becomes one async task that produces an option. FileNameTransform
            // is handed to each parser.
            FSharpList<XElement> value = SeqModule.ToList(files.Elements(XName.Get("file")));
            FSharpFunc<XElement, FSharpAsync<FSharpOption<fileDaXmlTabbles3>>> value2 = new ParseFileEntryFunc(FileNameTransform);
            FSharpList<FSharpAsync<FSharpOption<fileDaXmlTabbles3>>> tasks = ListModule.Map(value2, value);
            // execTasks runs the task list, and selsomAsync turns the option results into the list
            // of entries.
            FSharpAsync<FSharpList<fileDaXmlTabbles3>> item = Misc.selsomAsync(Misc.execTasks(tasks));
            FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<FSharpList<fileDaXmlTabbles3>>> value3 = FileListToAsync.Instance;
            // Binding to FileListToAsync only re-wraps the same list, so the final value equals
            // the one produced by item.
            return AsyncPrimitives.MakeAsync(new FileListBind(item, value3));
        }
    }

    /// <summary>
    /// An async that, when started, completes at once with the stored list without waiting on
    /// anything. It serves both the empty case and the re-wrapping binder.
    /// </summary>
    internal sealed class SuccessfulFileListAsync : FSharpFunc<AsyncActivation<FSharpList<fileDaXmlTabbles3>>, AsyncReturn>
    {
        public FSharpList<fileDaXmlTabbles3> xml_files;

        [DebuggerNonUserCode]
        internal SuccessfulFileListAsync(FSharpList<fileDaXmlTabbles3> xml_files)
        {
            this.xml_files = xml_files;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<fileDaXmlTabbles3>> ctxt)
        {
            return AsyncActivation<FSharpList<fileDaXmlTabbles3>>.Success(ctxt, xml_files);
        }
    }

    /// <summary>
    /// A binder that lifts an already computed list back into an async without changing it. It
    /// holds no state, so the single Instance is shared.
    /// </summary>
    internal sealed class FileListToAsync : FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<FSharpList<fileDaXmlTabbles3>>>
    {
        [DebuggerNonUserCode]
        internal FileListToAsync()
        {
        }

        public override FSharpAsync<FSharpList<fileDaXmlTabbles3>> Invoke(FSharpList<fileDaXmlTabbles3> xml_files)
        {
            return AsyncPrimitives.MakeAsync(new SuccessfulFileListAsync(xml_files));
        }

        internal static readonly FileListToAsync Instance = new FileListToAsync();
    }

    /// <summary>
    /// Sequencing step: when started with a continuation context, it runs computation, passes the
    /// resulting list to binder, and lets the binder's async complete ctxt.
    /// </summary>
    internal sealed class FileListBind : FSharpFunc<AsyncActivation<FSharpList<fileDaXmlTabbles3>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<FSharpList<fileDaXmlTabbles3>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<FSharpList<fileDaXmlTabbles3>>> binder;

        [DebuggerNonUserCode]
        internal FileListBind(FSharpAsync<FSharpList<fileDaXmlTabbles3>> computation, FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<FSharpList<fileDaXmlTabbles3>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpList<fileDaXmlTabbles3>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point for an XML root that is already loaded. It chooses how strings in the file
    /// entries are transformed, then defers the parsing to FileTreeSource.
    /// </summary>
    internal sealed class ExtractDiskIdsWorker : FSharpFunc<Unit, FSharpAsync<FSharpList<fileDaXmlTabbles3>>>
    {
        public XElement root;

        public assumeEnc assu;

        [DebuggerNonUserCode]
        internal ExtractDiskIdsWorker(XElement root, assumeEnc assu)
        {
            this.root = root;
            this.assu = assu;
        }

        public override FSharpAsync<FSharpList<fileDaXmlTabbles3>> Invoke(Unit unitVar)
        {
            FSharpFunc<string, string> value;
            XAttribute val = root.Attribute(XName.Get("encrypted"));
            // With no encrypted attribute, assu.Tag equal to 1 picks EncodingPickerNoAttr and any
            // other Tag picks EncodingPickerAssumed. With the attribute, "true" picks
            // EncodingPickerEncrypted and "false" picks EncodingPickerPlain. bool.Parse ignores
            // case and surrounding white space but throws FormatException on other text such as
            // "1" or "yes".
            value = ((val == (XAttribute)null)
                ? ((assu.Tag == 1) ? (FSharpFunc<string, string>)EncodingPickerNoAttr.Instance : EncodingPickerAssumed.Instance)
                : (bool.Parse(val.Value.ToString()) ? (FSharpFunc<string, string>)EncodingPickerEncrypted.Instance : EncodingPickerPlain.Instance));
            // Delay means FileTreeSource reads the XML only when this async runs, not while the
            // transform is being chosen.
            FSharpAsync<FSharpList<fileDaXmlTabbles3>> item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FileTreeSource(root, value));
            FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<FSharpList<fileDaXmlTabbles3>>> value2 = FileListToAsync.Instance;
            return AsyncPrimitives.MakeAsync(new FileListBind(item, value2));
        }
    }

    /// <summary>
    /// Completes at once with the no-access error built by ExtractDiskIdsZippedWorker.
    /// </summary>
    internal sealed class NoAccessResultAsync : FSharpFunc<AsyncActivation<xmlExtractDiskIdResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public xmlExtractDiskIdResult value;

        [DebuggerNonUserCode]
        internal NoAccessResultAsync(xmlExtractDiskIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<xmlExtractDiskIdResult> ctxt)
        {
            return AsyncActivation<xmlExtractDiskIdResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes at once with the corrupt-zip error built by ExtractDiskIdsZippedWorker.
    /// </summary>
    internal sealed class CorruptZipResultAsync : FSharpFunc<AsyncActivation<xmlExtractDiskIdResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public xmlExtractDiskIdResult value;

        [DebuggerNonUserCode]
        internal CorruptZipResultAsync(xmlExtractDiskIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<xmlExtractDiskIdResult> ctxt)
        {
            return AsyncActivation<xmlExtractDiskIdResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Completes at once with the ok result built by FileListToOkResult.
    /// </summary>
    internal sealed class OkResultAsync : FSharpFunc<AsyncActivation<xmlExtractDiskIdResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public xmlExtractDiskIdResult value;

        [DebuggerNonUserCode]
        internal OkResultAsync(xmlExtractDiskIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<xmlExtractDiskIdResult> ctxt)
        {
            return AsyncActivation<xmlExtractDiskIdResult>.Success(ctxt, value);
        }
    }

    internal sealed class FileListToOkResult : FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<xmlExtractDiskIdResult>>
    {
        [DebuggerNonUserCode]
        internal FileListToOkResult()
        {
        }

        /// <summary>
        /// An empty list still becomes an ok result, not an error.
        /// </summary>
        public override FSharpAsync<xmlExtractDiskIdResult> Invoke(FSharpList<fileDaXmlTabbles3> fileList)
        {
            xmlExtractDiskIdResult value = xmlExtractDiskIdResult.NewXir3_ok(fileList);
            return AsyncPrimitives.MakeAsync(new OkResultAsync(value));
        }

        internal static readonly FileListToOkResult Instance = new FileListToOkResult();
    }

    /// <summary>
    /// Runs the list-producing computation, then hands the list to binder, which turns it into an
    /// extraction result.
    /// </summary>
    internal sealed class OkResultBind : FSharpFunc<AsyncActivation<xmlExtractDiskIdResult>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<FSharpList<fileDaXmlTabbles3>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<xmlExtractDiskIdResult>> binder;

        [DebuggerNonUserCode]
        internal OkResultBind(FSharpAsync<FSharpList<fileDaXmlTabbles3>> computation, FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<xmlExtractDiskIdResult>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<xmlExtractDiskIdResult> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed class ExtractDiskIdsZippedWorker : FSharpFunc<Unit, FSharpAsync<xmlExtractDiskIdResult>>
    {
        public string filePath;

        public assumeEnc assu;

        [DebuggerNonUserCode]
        internal ExtractDiskIdsZippedWorker(string filePath, assumeEnc assu)
        {
            this.filePath = filePath;
            this.assu = assu;
        }

        /// <summary>
        /// readXmlMaybeZipped runs synchronously when this closure is invoked, before any async
        /// step.
        /// </summary>
        public override FSharpAsync<xmlExtractDiskIdResult> Invoke(Unit unitVar)
        {
            Misc.xmlReadSuccessFailure xmlReadSuccessFailure = MiscBeforeDb.readXmlMaybeZipped(filePath);
            Misc.xmlReadSuccessFailure xmlReadSuccessFailure2 = xmlReadSuccessFailure;
            // The corrupt case is tested first. Any case that is neither corrupt nor success is
            // reported as missing access rights, whatever its cause.
            if (!((object)xmlReadSuccessFailure2 is Misc.xmlReadSuccessFailure._XFailureCorruptDb))
            {
                if (!((object)xmlReadSuccessFailure2 is Misc.xmlReadSuccessFailure.XSuccess))
                {
                    xmlExtractDiskIdResult value = xmlExtractDiskIdResult.Xir3ErrorNoAccessRights;
                    return AsyncPrimitives.MakeAsync(new NoAccessResultAsync(value));
                }
            }
            else
            {
                xmlExtractDiskIdResult value2 = xmlExtractDiskIdResult.Xir3ErrorCorruptZip;
                return AsyncPrimitives.MakeAsync(new CorruptZipResultAsync(value2));
            }
            // This line is reached only for XSuccess, so the cast cannot fail.
            Misc.xmlReadSuccessFailure.XSuccess xSuccess = (Misc.xmlReadSuccessFailure.XSuccess)(object)xmlReadSuccessFailure;
            XElement item = xSuccess.item;
            // The same assu is passed on, so the choice for a missing encrypted attribute is made
            // further down.
            FSharpAsync<FSharpList<fileDaXmlTabbles3>> computation = extractDiskIdsFromXml(item, assu);
            FSharpFunc<FSharpList<fileDaXmlTabbles3>, FSharpAsync<xmlExtractDiskIdResult>> binder = FileListToOkResult.Instance;
            return AsyncPrimitives.MakeAsync(new OkResultBind(computation, binder));
        }
    }

    /// <summary>
    /// An int-valued counterpart of the immediate result classes; ColorCreateAsync uses it to
    /// return the colour id.
    /// </summary>
    internal sealed class IntReturnAsync : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public int value;

        [DebuggerNonUserCode]
        internal IntReturnAsync(int value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncActivation<int>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// The last colour step. It runs after Tabbles_decl.bg() has completed, with the colour already
    /// parsed and the user data already fetched.
    /// </summary>
    internal sealed class ColorCreateAsync : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public KeyValuePair<int, category_data> col;

        public tabblesEntities Database;

        public Tabbles_decl.userData UserData;

        /// <summary>
        /// Only R, G and B reach the database call and alpha is not passed, so two colours that
        /// differ only in alpha make the same request.
        /// </summary>
        public System.Windows.Media.Color Colour;

        [DebuggerNonUserCode]
        internal ColorCreateAsync(KeyValuePair<int, category_data> col, tabblesEntities dd, Tabbles_decl.userData ud, System.Windows.Media.Color co)
        {
            this.col = col;
            this.Database = dd;
            this.UserData = ud;
            this.Colour = co;
        }

        public override FSharpAsync<int> Invoke(Unit _arg3)
        {
            int? outType = null;
            int? outGroup1 = null;
            // The id passed on is the one written to outType, not the return value. The call may
            // reuse an equivalent existing colour rather than insert a new one. A null colorName passes
            // null.
            int id = Database.createColorOrSelectEquivalentColor((byte?)Colour.R, (byte?)Colour.G, (byte?)Colour.B, col.Value.colorName?.Value, ref outType, UserData.udUserName, UserData.udPassword, ref outGroup1);
            // The auth status comes back through outGroup1 rather than the return value, and it is
            // checked before outType is read.
            Misc.failIfNoAuth(outGroup1);
            // Throws InvalidOperationException if the call left outType null.
            int v = outType.Value;
            return AsyncPrimitives.MakeAsync(new IntReturnAsync(v));
        }
    }

    /// <summary>
    /// Runs a unit-valued computation, then a binder that produces the int result.
    /// </summary>
    internal sealed class UnitThenIntBind : FSharpFunc<AsyncActivation<int>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<Unit, FSharpAsync<int>> binder;

        [DebuggerNonUserCode]
        internal UnitThenIntBind(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<int>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<int> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    internal sealed class ColorCreationStep : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public KeyValuePair<int, category_data> col;

        public tabblesEntities Database;

        [DebuggerNonUserCode]
        internal ColorCreationStep(KeyValuePair<int, category_data> col, tabblesEntities dd)
        {
            this.col = col;
            this.Database = dd;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            // User data is fetched when the step runs and is later passed as the user name and
            // password of the database call.
            Tabbles_decl.userData ud = Misc.getUid();
            // catColor must be text that WPF's ColorConverter accepts, such as "#FF336699" or
            // "Red". Other text throws here, before any database work is done.
            System.Windows.Media.Color co = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(col.Value.catColor);
            // bg() is run first and the database call waits for it to finish, but the binder is
            // built now with the parsed colour and user data.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<int>> binder = new ColorCreateAsync(col, Database, ud, co);
            return AsyncPrimitives.MakeAsync(new UnitThenIntBind(computation, binder));
        }
    }

    internal sealed class ColorCreationWithDb : FSharpFunc<tabblesEntities, FSharpAsync<int>>
    {
        public KeyValuePair<int, category_data> col;

        [DebuggerNonUserCode]
        internal ColorCreationWithDb(KeyValuePair<int, category_data> col)
        {
            this.col = col;
        }

        /// <summary>
        /// Receives the database context and delays ColorCreationStep, so nothing runs until the
        /// returned async is started.
        /// </summary>
        public override FSharpAsync<int> Invoke(tabblesEntities dd)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ColorCreationStep(col, dd));
        }
    }

    internal sealed class ColorCreationRunner : FSharpFunc<Unit, FSharpAsync<int>>
    {
        public KeyValuePair<int, category_data> col;

        [DebuggerNonUserCode]
        internal ColorCreationRunner(KeyValuePair<int, category_data> col)
        {
            this.col = col;
        }

        public override FSharpAsync<int> Invoke(Unit unitVar)
        {
            // ccr_toDel receives a function from database context to async. The context it
            // supplies becomes Database in the later colour steps.
            return sqlServerInterop.ccr_toDel(new ColorCreationWithDb(col));
        }
    }

    /// <summary>
    /// Records the colour id produced for a category under that category's old key.
    /// </summary>
    internal sealed class ColorIndexMapper : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public Dictionary<int, int> colIndexOfOldIndex;

        public KeyValuePair<int, category_data> col;

        [DebuggerNonUserCode]
        internal ColorIndexMapper(Dictionary<int, int> colIndexOfOldIndex, KeyValuePair<int, category_data> col)
        {
            this.colIndexOfOldIndex = colIndexOfOldIndex;
            this.col = col;
        }

        public override FSharpAsync<Unit> Invoke(int idColorNew)
        {
            // Dictionary.Add throws ArgumentException if this old key is already mapped, so each
            // key may be added only once per dictionary.
            colIndexOfOldIndex.Add(col.Key, idColorNew);
            // Zero is an async that completes with unit, signalling that the mapping is done.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
