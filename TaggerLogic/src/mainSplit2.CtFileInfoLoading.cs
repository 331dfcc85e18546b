/*
 * Builds F# async computations as explicit closure classes, each of whose Invoke methods returns
 * an async that runs later through AsyncPrimitives. One chain fills a menu host with one entry per
 * tag that the file panel's cache holds for a ct, handling the tags one after another. The other
 * chains yield a (ct, optional last-write time, file name) tuple for a file entry. The full chain
 * awaits Tabbles_decl.bg, reads the write time under DriveLogger.warnIfTakesTooLong, awaits
 * Tabbles_decl.disp and then returns the tuple, while a lighter factory returns the name with no
 * date. TryWithFileInfo turns an exception from such a computation into the
 * UnreadableFileSortEntry result.
 */
using Cct = Tabbles_decl.ctInDbFormat;
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class mainSplit2 {
    internal sealed partial class ContextMenuInitializer : FSharpFunc<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt, FSharpAsync<Unit>> {
        /// <summary>
        /// Runs for one tag entry. It first gets the element that
        /// uiCreateTabbleNucleusForLowMemoryOfAk builds from the tag and its init data, then passes
        /// that element to SeparatorInsertion, which carries the menu host, panel, user data, fill
        /// function and the ct's info. Nothing is created until the returned async is started.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt ak) {
            FSharpAsync<FrameworkElement> a = mainSplit2.uiCreateTabbleNucleusForLowMemoryOfAk(ak.ltiaLt, uid, ak.ltiaDat);

            // The continuation object is built here but only receives the element once
            // AsyncBindElement runs a and then b in order.
            FSharpFunc<FrameworkElement, FSharpAsync<Unit>> b = new mainSplit2.SeparatorInsertion(
                ItemsHost,
                ContainerTarget,
                FilePanel,
                uid,
                fillTabbleContextMenu2,
                ctinfo,
                ak
            );

            return AsyncPrimitives.MakeAsync(new mainSplit2.AsyncBindElement(a, b));
        }
    }

    /// <summary>
    /// Looks up the tags that the file panel has cached for one ct and runs ContextMenuInitializer
    /// for each of them in list order. The async builder's For loop finishes one tag's computation
    /// before starting the next. The fields are captured at construction so the closure can run
    /// later.
    /// </summary>
    [Serializable]
    internal sealed class CtTagsLoader : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ItemsControl ItemsHost;
        public Cct CtKey;
        public TaggerLibCSharp.wnd_file_panel FilePanel;
        public Tabbles_decl.userData uid;
        /// <summary>
        /// Curried fill function that takes user data, a menu host, a list of AkaEntry, a menu
        /// kind, an optional panel and a unit callback, and yields an async. It is only passed on
        /// here and never called.
        /// </summary>
        public FSharpFunc<Tabbles_decl.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>> fillTabbleContextMenu2;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CtTagsLoader(
            ItemsControl mi,
            Cct ct,
            TaggerLibCSharp.wnd_file_panel fp,
            Tabbles_decl.userData uid,
            FSharpFunc<Tabbles_decl.userData, FSharpFunc<ItemsControl, FSharpFunc<FSharpList<Misc.AkaEntry>, FSharpFunc<Misc.tabble_menu_kind, FSharpFunc<FSharpOption<TaggerLibCSharp.wnd_file_panel>, FSharpFunc<FSharpFunc<Unit, Unit>, FSharpAsync<Unit>>>>>>> fillTabbleContextMenu2
        ) : base() {
            this.ItemsHost = mi;
            this.CtKey = ct;
            this.FilePanel = fp;
            this.uid = uid;
            this.fillTabbleContextMenu2 = fillTabbleContextMenu2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            // cachedTabblesOfCtLower is an F# option, and None is represented as null in C#, so
            // the null test is how an absent cache is detected.
            FSharpOption<Dictionary<Cct, Tabbles_decl.ctInfo>> a = FilePanel.cachedTabblesOfCtLower;

            if (a != null) {}
            else {
                // With no cache the result is an empty async that completes at once, so no tag
                // entries are added and no error is raised.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            FSharpOption<Dictionary<Cct, Tabbles_decl.ctInfo>> b = a;
            Dictionary<Cct, Tabbles_decl.ctInfo> c = b.Value;

            // The lookup uses sqlServerInterop.ctLowercaseOfCt(CtKey), not CtKey itself, so the
            // key form must match how the cache was filled. The ctInfo with empty tag and comment
            // lists is passed as the default, so an unknown ct makes the loop below run zero
            // times.
            Tabbles_decl.ctInfo d = Misc.itemDefault(
                c,
                sqlServerInterop.ctLowercaseOfCt(CtKey),
                new Tabbles_decl.ctInfo(
                    FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>.Empty,
                    FSharpList<Tabbles_decl.ctComment>.Empty
                )
            );

            // Every ContextMenuInitializer receives the same d, so all tags of this ct share one
            // ctInfo, including its comments.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(
                d.ctiTags,
                new mainSplit2.ContextMenuInitializer(
                    ItemsHost,
                    CtKey,
                    FilePanel,
                    uid,
                    fillTabbleContextMenu2,
                    d
                )
            );
        }
    }

    /// <summary>
    /// Reads the last write time of the entry's path. Directory.GetLastWriteTime also accepts a
    /// file path, and for a missing path it returns a fixed early time instead of throwing.
    /// </summary>
    [Serializable]
    internal sealed class FileWriteTimeReader : FSharpFunc<Unit, DateTime> {
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileWriteTimeReader(Tabbles_decl.fileInDbFormat fi) : base() => this.FileEntry = fi;

        public override DateTime Invoke(Unit unitVar0) => Directory.GetLastWriteTime(FileEntry.fiPath);
    }

    /// <summary>
    /// Completes the awaiting activation with a tuple fixed at construction. It does no work of its
    /// own, so the value is computed before the async starts.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResult : FSharpFunc<
        AsyncActivation<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >>,
        AsyncReturn
    > {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        > value;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        
        internal SuccessResult(
            Tuple<Cct, FSharpOption<DateTime>, string> value
        ) : base() => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>>.Success(ctxt, value);
    }

    /// <summary>
    /// Builds the final tuple of ct, Some write time and file name. The write time is supplied by
    /// the caller, so this class does no disk access for the date.
    /// </summary>
    [Serializable]
    internal sealed class CtFileInfoFactory : FSharpFunc<Unit, FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>>> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;
        public DateTime LastWriteTime;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        
        internal CtFileInfoFactory(Cct ct, Tabbles_decl.fileInDbFormat fi, DateTime lwt) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
            this.LastWriteTime = lwt;
        }

        public override FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>> Invoke(Unit _arg3) {
            FSharpOption<DateTime> a = FSharpOption<DateTime>.Some(LastWriteTime);
            // Path.GetFileName keeps only the last path segment, so for dir\a.txt it gives a.txt.
            string b = Path.GetFileName(FileEntry.fiPath);
            Tuple<Cct, FSharpOption<DateTime>, string> c = new Tuple<Cct, FSharpOption<DateTime>, string>(CtKey, a, b);

            return AsyncPrimitives.MakeAsync(new mainSplit2.SuccessResult(c));
        }
    }

    /// <summary>
    /// Runs computation to completion and only then invokes binder with its unit result, so
    /// anything binder produces happens strictly after computation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >>> binder;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal AsyncBindStep(
            FSharpAsync<Unit> computation,
            FSharpFunc<Unit, FSharpAsync<Tuple<
                Cct,
                FSharpOption<DateTime>,
                string
            >>> binder
        ) : base() {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, binder);
    }

    /// <summary>
    /// Performs the disk read for one file entry, then puts Tabbles_decl.disp in sequence before
    /// the tuple is built.
    /// </summary>
    [Serializable]
    internal sealed class FileInfoLoader : FSharpFunc<Unit, FSharpAsync<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileInfoLoader(Cct ct, Tabbles_decl.fileInDbFormat fi) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
        }

        public override FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>> Invoke(Unit _arg2) {
            // The read runs synchronously inside Invoke, on whatever thread this continuation
            // runs. Inside FileInfoAsync that is after Tabbles_decl.bg has completed. The read is
            // wrapped in DriveLogger's timing check and its value is used as returned.
            DateTime a = DriveLogger.warnIfTakesTooLong(new mainSplit2.FileWriteTimeReader(FileEntry));
            FSharpAsync<Unit> b = Tabbles_decl.disp();
            // The date is captured in the factory before disp runs, so the tuple carries the time
            // read earlier, not a time read after disp.
            FSharpFunc<Unit, FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>>> c = new mainSplit2.CtFileInfoFactory(CtKey, FileEntry, a);

            return AsyncPrimitives.MakeAsync(new mainSplit2.AsyncBindStep(b, c));
        }
    }

    /// <summary>
    /// Has the same bind shape as AsyncBindStep. FileInfoAsync uses it to put Tabbles_decl.bg
    /// before FileInfoLoader.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepTwo : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >>> binder;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal AsyncBindStepTwo(
            FSharpAsync<Unit> computation,
            FSharpFunc<Unit, FSharpAsync<Tuple<
                Cct,
                FSharpOption<DateTime>,
                string
            >>> binder
        ) : base() {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, binder);
    }

    /// <summary>
    /// Entry point of the full chain: it awaits Tabbles_decl.bg and then runs FileInfoLoader.
    /// FileInfoLoader is only invoked as the binder, so none of its disk access happens until bg
    /// has finished.
    /// </summary>
    [Serializable]
    internal sealed class FileInfoAsync : FSharpFunc<Unit, FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>>> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileInfoAsync(Cct ct, Tabbles_decl.fileInDbFormat fi) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
        }

        /// <summary>
        /// Each call builds a fresh chain from the same CtKey and FileEntry, so starting the result
        /// twice reads the write time twice.
        /// </summary>
        public override FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>> Invoke(Unit unitVar) {
            FSharpAsync<Unit> a = Tabbles_decl.bg();
            FSharpFunc<Unit, FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>>> b = new mainSplit2.FileInfoLoader(CtKey, FileEntry);

            return AsyncPrimitives.MakeAsync(new mainSplit2.AsyncBindStepTwo(a, b));
        }
    }

    /// <summary>
    /// Name-only counterpart of FileWriteTimeReader, used by FileNameInfoFactory under the timing
    /// wrapper.
    /// </summary>
    [Serializable]
    internal sealed class FileNameGetter : FSharpFunc<Unit, string> {
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileNameGetter(Tabbles_decl.fileInDbFormat fi) : base() => this.FileEntry = fi;

        public override string Invoke(Unit unitVar0) => Path.GetFileName(FileEntry.fiPath);
    }

    /// <summary>
    /// Behaves the same as SuccessResult: it completes its activation with the stored tuple.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResultTwo : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        > value;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        
        internal SuccessResultTwo(
            Tuple<Cct, FSharpOption<DateTime>, string> value
        ) : base() => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>>.Success(ctxt, value);
    }

    /// <summary>
    /// Builds a tuple whose date is None, for callers that need only the name. No write time is
    /// read.
    /// </summary>
    [Serializable]
    internal sealed class FileNameInfoFactory : FSharpFunc<Unit, FSharpAsync<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileNameInfoFactory(Cct ct, Tabbles_decl.fileInDbFormat fi) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
        }

        public override FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>> Invoke(Unit _arg5) {
            // null is how F# represents None, so code that matches on this option sees None.
            FSharpOption<DateTime> a = null;
            // This string operation is also passed through warnIfTakesTooLong, although
            // Path.GetFileName itself only parses the path text.
            string b = DriveLogger.warnIfTakesTooLong(new mainSplit2.FileNameGetter(FileEntry));
            Tuple<Cct, FSharpOption<DateTime>, string> c = new Tuple<Cct, FSharpOption<DateTime>, string>(CtKey, a, b);
            return AsyncPrimitives.MakeAsync(new mainSplit2.SuccessResultTwo(c));
        }
    }

    /// <summary>
    /// Another bind of a unit computation to a tuple-producing binder, with the same ordering rule
    /// as AsyncBindStep.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStepThree : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >>> binder;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal AsyncBindStepThree(
            FSharpAsync<Unit> computation,
            FSharpFunc<Unit, FSharpAsync<Tuple<
                Cct,
                FSharpOption<DateTime>,
                string
            >>> binder
        ) : base() {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, binder);
    }

    /// <summary>
    /// The fields capture the ct and file entry, so the fallback builds its result for the same
    /// item whose computation failed.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionFallbackHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>>> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal ExceptionFallbackHandler(Cct ct, Tabbles_decl.fileInDbFormat fi) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
        }

        /// <summary>
        /// The handler always returns Some, so every exception from the wrapped computation is
        /// handled by the computation from UnreadableFileSortEntry and is never rethrown.
        /// </summary>
        public override FSharpOption<FSharpAsync<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >>> Invoke(Exception x) =>
            FSharpOption<FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>>>.Some(mainSplit2.UnreadableFileSortEntry(CtKey, FileEntry, x));
    }

    /// <summary>
    /// Wraps computation with F# try/with semantics. An exception raised while it runs goes to
    /// ExceptionFallbackHandler, and the computation that handler returns replaces the failed one,
    /// so the awaiting code receives the fallback's tuple for CtKey instead of the exception.
    /// </summary>
    [Serializable]
    internal sealed class TryWithFileInfo : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        public Cct CtKey;
        public Tabbles_decl.fileInDbFormat FileEntry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        >> computation;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal TryWithFileInfo(
            Cct ct,
            Tabbles_decl.fileInDbFormat fi,
            FSharpAsync<Tuple<Cct, FSharpOption<DateTime>, string>> computation
        ) : base() {
            this.CtKey = ct;
            this.FileEntry = fi;
            this.computation = computation;
        }

        /// <summary>
        /// A new handler is created on each run from the CtKey and FileEntry given at construction.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<Cct, FSharpOption<DateTime>, string>> ctxt) =>
            AsyncPrimitives.TryWith(ctxt, computation, new mainSplit2.ExceptionFallbackHandler(CtKey, FileEntry));
    }

    /// <summary>
    /// Same as FileNameGetter: it yields the last path segment of fiPath.
    /// </summary>
    [Serializable]
    internal sealed class FileNameGetterTwo : FSharpFunc<Unit, string> {
        public Tabbles_decl.fileInDbFormat FileEntry;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal FileNameGetterTwo(Tabbles_decl.fileInDbFormat fi) : base() => this.FileEntry = fi;

        public override string Invoke(Unit unitVar0) => Path.GetFileName(FileEntry.fiPath);
    }

    [Serializable]
    internal sealed partial class ReturnNullDateTupleFunc : FSharpFunc<AsyncActivation<Tuple<
        Cct,
        FSharpOption<DateTime>,
        string
    >>, AsyncReturn> {
        /// <summary>
        /// Holds the tuple this activation function delivers. Its date part is whatever the caller
        /// passed in, and this class does not alter it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<
            Cct,
            FSharpOption<DateTime>,
            string
        > value;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        
        internal ReturnNullDateTupleFunc(Tuple<Cct, FSharpOption<DateTime>, string> value) : base() => this.value = value;
    }
}
