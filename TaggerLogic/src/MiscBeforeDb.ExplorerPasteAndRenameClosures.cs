/*
 * Defines F# async closures that turn Explorer paste and rename records, held as XML elements,
 * into database updates. For a rename, RenameElementHandler reads one element and computes the new
 * full path. It queues a created event inside critSec and then binds HandleRenameAsync. That
 * handler skips ignored paths and failed operations and otherwise updates the renamed entry. For a
 * paste, FileInDbFromXmlAsync builds one optional file entry per element, and PasteFilesUpdateDb
 * takes the gathered list and runs the paste update for its destination. The remaining classes are
 * bind steps and bodies that complete at once with a stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

///<summary>miscellaneous tasks which must preceed loading database</summary>
public static partial class MiscBeforeDb
{
    /// <summary>
    /// Async body that does no work and completes at once, handing the option stored at
    /// construction to the success continuation.
    /// </summary>
    internal sealed class ConstantFileAsync : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<Tabbles_decl.fileInDbFormat> value;

        internal ConstantFileAsync(FSharpOption<Tabbles_decl.fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Builds the database entry for one pasted item from its XML element. A missing "path" or
    /// "is_dir" attribute makes Attribute return null, so reading Value throws. The machine name
    /// comes from the local Environment and the organization from the user data.
    /// </summary>
    internal sealed class FileInDbFromXmlAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tabbles_decl.fileInDbFormat>>>
    {
        public Tabbles_decl.userData UserData;
        public XElement Element;

        internal FileInDbFromXmlAsync(Tabbles_decl.userData ud, XElement s)
        {
            this.UserData = ud;
            this.Element = s;
        }

        public override FSharpAsync<FSharpOption<Tabbles_decl.fileInDbFormat>> Invoke(Unit unitVar)
        {
            string path = Element.Attribute(XName.Get("path")).Value;
            // The text is lowered and then compared ordinally, so "True" or "TRUE" give a
            // directory. Any other text, such as "1" or "yes", gives false.
            bool isDir = string.Equals(Element.Attribute(XName.Get("is_dir")).Value.ToLowerInvariant(), "true");
            var file = new Tabbles_decl.fileInDbFormat(path, Environment.MachineName, UserData.udOrganization, isDir);
            // The result is always Some, so this class never yields None.
            var result = FSharpOption<Tabbles_decl.fileInDbFormat>.Some(file);
            // Wrapping the body in MakeAsync delivers the entry when the async is started, not
            // when Invoke runs.
            return AsyncPrimitives.MakeAsync<FSharpOption<Tabbles_decl.fileInDbFormat>>(new ConstantFileAsync(result));
        }
    }

    /// <summary>
    /// Async body that completes at once with unit, which F# represents as null.
    /// </summary>
    internal sealed class ReturnUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly ReturnUnitAsync3 Instance = new ReturnUnitAsync3();

        internal ReturnUnitAsync3()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Continuation that ignores its input and returns an async that finishes at once with unit. It
    /// closes the paste chain after the database update.
    /// </summary>
    internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitAsyncFactory2 Instance = new UnitAsyncFactory2();

        internal UnitAsyncFactory2()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2)
        {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitAsync3.Instance);
        }
    }

    /// <summary>
    /// Runs computation under the caller's activation context, so cancellation and continuations
    /// carry through. It then passes the unit result to binder, and the async that binder returns
    /// becomes the result.
    /// </summary>
    internal sealed class BindUnitAsync3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindUnitAsync3(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Continuation that receives the optional file entries gathered for the pasted sources. destLf
    /// is the destination directory entry, fixed when the closure is built.
    /// </summary>
    internal sealed class PasteFilesUpdateDb : FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>>
    {
        public Tabbles_decl.fileInDbFormat destLf;

        internal PasteFilesUpdateDb(Tabbles_decl.fileInDbFormat destLf)
        {
            this.destLf = destLf;
        }

        public override FSharpAsync<Unit> Invoke(FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>> sourcePaths)
        {
            // selsom turns the list of options into the plain file list that the update takes.
            FSharpList<Tabbles_decl.fileInDbFormat> sources = Tabbles_decl.selsom<Tabbles_decl.fileInDbFormat>(sourcePaths);
            FSharpAsync<Unit> update = Misc.pasteFilesToDirPart2UpdateDb_noCrashIfDiskDetached(sources, destLf);
            // The update async is only built here. It runs when this outer async is started and is
            // followed by the unit continuation.
            return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync3(update, UnitAsyncFactory2.Instance));
        }
    }

    /// <summary>
    /// Waits for the async list of optional entries and then hands that list to binder. The unit
    /// async that binder returns finishes the chain.
    /// </summary>
    internal sealed class BindListAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>> computation;
        public FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>> binder;

        internal BindListAsync(FSharpAsync<FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>> computation, FSharpFunc<FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, FSharpList<FSharpOption<Tabbles_decl.fileInDbFormat>>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Queues a created watcher event for the new path, stamped with local time at the moment
    /// Invoke runs. RenameElementHandler wraps it in critSec, so the enqueue happens inside that
    /// section.
    /// </summary>
    internal sealed class EnqueueCreatedEvent2 : FSharpFunc<Unit, Unit>
    {
        public string atNewPathFull;

        internal EnqueueCreatedEvent2(string atNewPathFull)
        {
            this.atNewPathFull = atNewPathFull;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            MiscBeforeDb.gFileSystemWatcherEventQueue.Enqueue(MiscBeforeDb.fileSystemWatcherEvent.NewFsweCreated(atNewPathFull, System.DateTime.Now));
            return null;
        }
    }

    /// <summary>
    /// Predicate over sibling elements. It is true when an element records this same old path and
    /// new name together with the failure code "-2144927744". All comparisons are ordinal and
    /// case-sensitive.
    /// </summary>
    internal sealed class MatchRenameResult : FSharpFunc<XElement, bool>
    {
        public string oldPathFull;
        public string nameOfNewFile;

        internal MatchRenameResult(string oldPathFull, string nameOfNewFile)
        {
            this.oldPathFull = oldPathFull;
            this.nameOfNewFile = nameOfNewFile;
        }

        public override bool Invoke(XElement s2)
        {
            string path = s2.Attribute(XName.Get("path")).Value;
            string newName = s2.Attribute(XName.Get("newName")).Value;
            string hResult = s2.Attribute(XName.Get("hResult")).Value;
            return string.Equals(oldPathFull, path)
                && string.Equals(nameOfNewFile, newName)
                && string.Equals(hResult, "-2144927744");
        }
    }

    /// <summary>
    /// Second step of a rename, run after the created event is queued. It decides whether the
    /// database should record the rename.
    /// </summary>
    internal sealed class HandleRenameAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData UserData;
        public IEnumerable<XElement> sourcL;
        public XElement elFile;
        public string oldPathFull;
        public string nameOfNewFile;
        public string atNewPathFull;

        internal HandleRenameAsync(Tabbles_decl.userData ud, IEnumerable<XElement> sourcL, XElement elFile, string oldPathFull, string nameOfNewFile, string atNewPathFull)
        {
            this.UserData = ud;
            this.sourcL = sourcL;
            this.elFile = elFile;
            this.oldPathFull = oldPathFull;
            this.nameOfNewFile = nameOfNewFile;
            this.atNewPathFull = atNewPathFull;
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            // A path flagged for ignoring skips the database update but still returns a completed
            // async. The created event has already been queued by then.
            if (!Misc.pathMustBeIgnoredByExplorerIntegration(oldPathFull))
            {
                string hResult = elFile.Attribute(XName.Get("hResult")).Value;
                bool failed = string.Equals(hResult, "-2144927744");
                // "2555915" counts as a failure only when some element in sourcL carries the
                // failure code for the same path and name. For example, if element A has "2555915"
                // and element B has the same path and name with "-2144927744", A is skipped. If no
                // such B exists, A updates the database. elFile never matches itself here, because
                // its own code is "2555915".
                bool failedInBatch = string.Equals(hResult, "2555915")
                    && SeqModule.Exists<XElement>(new MatchRenameResult(oldPathFull, nameOfNewFile), sourcL);
                if (!failedInBatch && !failed)
                {
                    bool isDir = string.Equals(elFile.Attribute(XName.Get("is_dir")).Value.ToLowerInvariant(), "true");
                    // The old entry is keyed the same way as a paste: local machine name plus the
                    // user's organization.
                    var oldFile = new Tabbles_decl.fileInDbFormat(oldPathFull, Environment.MachineName, UserData.udOrganization, isDir);
                    // The database rename happens during Invoke, before the empty async below is
                    // returned.
                    Misc.renamePart2UpdateDb(oldFile, atNewPathFull);
                }
            }
            // Zero is an async that completes with unit and does nothing more.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Chains the queue step before HandleRenameAsync. The rename handler runs only after the
    /// critSec async has completed.
    /// </summary>
    internal sealed class BindRenameAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal BindRenameAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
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
    /// Entry point for one rename element.
    /// </summary>
    internal sealed class RenameElementHandler : FSharpFunc<XElement, FSharpAsync<Unit>>
    {
        public Tabbles_decl.userData UserData;
        public IEnumerable<XElement> sourcL;

        internal RenameElementHandler(Tabbles_decl.userData ud, IEnumerable<XElement> sourcL)
        {
            this.UserData = ud;
            this.sourcL = sourcL;
        }

        public override FSharpAsync<Unit> Invoke(XElement elFile)
        {
            string oldPathFull = elFile.Attribute(XName.Get("path")).Value;
            FSharpOption<string> directory = Tabbles_decl.GetDirectoryNameSafe(oldPathFull);
            // F# None is represented as null, hence the reference check. GetDirectoryNameSafe
            // gives None when no directory can be taken, which the log message attributes to an
            // overlong path. The element is then dropped with a completed async.
            if ((object)directory == null)
            {
                myLog.logPrint(string.Concat("handleFileOperationFromExplorerRealTime: rename: ignored because old path too long: ", oldPathFull), null, false);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            string nameOfNewFile = elFile.Attribute(XName.Get("newName")).Value;
            // The new name stays in the old folder: "C:\a\b.txt" renamed to "c.txt" gives
            // "C:\a\c.txt". If newName is itself a rooted path, Path.Combine returns it unchanged.
            string atNewPathFull = System.IO.Path.Combine(directory.Value, nameOfNewFile);
            FSharpAsync<Unit> enqueue = Tabbles_decl.critSec<Unit>(new EnqueueCreatedEvent2(atNewPathFull));
            var handleRename = new HandleRenameAsync(UserData, sourcL, elFile, oldPathFull, nameOfNewFile, atNewPathFull);
            // Because the queue step runs first, a created event is queued even for renames that
            // HandleRenameAsync later skips as ignored or failed.
            return AsyncPrimitives.MakeAsync<Unit>(new BindRenameAsync(enqueue, handleRename));
        }
    }

    /// <summary>
    /// Predicate that is true for an element with the same path and the failure code "-2144927744",
    /// whatever its new name.
    /// </summary>
    internal sealed class MatchFailedPath : FSharpFunc<XElement, bool>
    {
        public string path;

        internal MatchFailedPath(string path)
        {
            this.path = path;
        }

        public override bool Invoke(XElement s2)
        {
            string elementPath = s2.Attribute(XName.Get("path")).Value;
            string hResult = s2.Attribute(XName.Get("hResult")).Value;
            return string.Equals(elementPath, path) && string.Equals(hResult, "-2144927744");
        }
    }

    /// <summary>
    /// Completes at once with the option given at construction. The next two classes behave in
    /// exactly the same way.
    /// </summary>
    internal sealed class OptionFileAsyncOne : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<Tabbles_decl.fileInDbFormat> value;

        internal OptionFileAsyncOne(FSharpOption<Tabbles_decl.fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>.Success(ctxt, value);
        }
    }

    internal sealed class OptionFileAsyncTwo : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<Tabbles_decl.fileInDbFormat> value;

        internal OptionFileAsyncTwo(FSharpOption<Tabbles_decl.fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>.Success(ctxt, value);
        }
    }

    internal sealed class OptionFileAsyncThree : FSharpFunc<AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>, AsyncReturn>
    {
        public FSharpOption<Tabbles_decl.fileInDbFormat> value;

        internal OptionFileAsyncThree(FSharpOption<Tabbles_decl.fileInDbFormat> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tabbles_decl.fileInDbFormat>>.Success(ctxt, value);
        }
    }

    internal sealed partial class ParseFileEntry : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tabbles_decl.fileInDbFormat>>>
    {
        public Tabbles_decl.userData UserInfo;
        public IEnumerable<XElement> sourcL;
        public XElement Element;

        /// <summary>
        /// Captures the user data, the full list of operation elements and the single element to be
        /// parsed into an optional file entry.
        /// </summary>
        internal ParseFileEntry(Tabbles_decl.userData ud, IEnumerable<XElement> sourcL, XElement s)
        {
            this.UserInfo = ud;
            this.sourcL = sourcL;
            this.Element = s;
        }
    }
}
