/*
 * Builds an F# async workflow that, once started, creates a DSOFile OleDocumentPropertiesClass for
 * a document path and completes with a resultGetTagsFromDocument value, turning the expected
 * failures into result cases instead of exceptions. getTagsFromOleDoc delays GetTagsAsyncFactory,
 * which first runs Tabbles_decl.bg() and then binds OpenDocumentComputationFactory. That factory
 * wraps OpenDocumentWithCleanup in a try-with whose handler calls ConvertExceptionToResult.
 * OpenDocumentWithCleanup creates the COM object and runs OpenDocumentComputation inside a
 * try-finally that closes it, so the document is closed before any failure is mapped. The
 * remaining classes are small function objects: result wrappers that complete with a fixed value,
 * and helpers that create, advance and read an enumerator over a CustomProperties collection.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class metadataDocOle
{
    /// <summary>
    /// Maps an exception from reading a document to an async that completes at once with a result
    /// case. Types are tested in order and the first matching branch wins; for example, a
    /// FileNotFoundException and a DirectoryNotFoundException both give RgtpFileNotFound. An
    /// exception of any type not listed here is rethrown rather than mapped, so adding a new
    /// failure case means adding a branch here.
    /// </summary>
    internal static FSharpAsync<Misc.resultGetTagsFromDocument> ConvertExceptionToResult(Exception error)
    {
        if (error is InvalidCastException)
        {
            InvalidCastException exception = (InvalidCastException) error;
            // Only this case carries the exception itself inside the result; every other branch
            // returns a case with no exception attached.
            Misc.resultGetTagsFromDocument rgtp = Misc.resultGetTagsFromDocument.NewRgtpInvalidFile_IgnoreWithoutPopup(exception);
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.InvalidFileResult(rgtp));
        }
        // FileFormatException and XmlException both yield RgtpCorruptedProbablyWordTempFile,
        // through two wrapper classes that behave identically.
        if (error is FileFormatException)
        {
            Misc.resultGetTagsFromDocument gtfd = Misc.resultGetTagsFromDocument.RgtpCorruptedProbablyWordTempFile;
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.CorruptedFileResult(gtfd));
        }
        if (error is FileNotFoundException || error is DirectoryNotFoundException)
        {
            Misc.resultGetTagsFromDocument gtfd1 = Misc.resultGetTagsFromDocument.RgtpFileNotFound;
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.FileNotFoundResult(gtfd1));
        }
        // Within the COM branch, two specific HRESULT values get their own result cases and every
        // other COM error falls through to RgtpFailAccessDenied, so a new HRESULT mapping must be
        // tested before that fallback.
        if (error is COMException)
        {
            COMException comException = (COMException) error;
            if (Marshal.GetHRForException(comException) == -2147287008)
            {
                Misc.resultGetTagsFromDocument gtfd2 = Misc.resultGetTagsFromDocument.RgtpFailOpenInAnotherApp;
                return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.FailOpenInAnotherAppResult(gtfd2));
            }
            if (Marshal.GetHRForException(comException) == -2147221164)
            {
                Misc.resultGetTagsFromDocument gtfd3 = Misc.resultGetTagsFromDocument.RgtpFailDsofileDllNotRegistered;
                return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.DsofileDllNotRegisteredResult(gtfd3));
            }
            Misc.resultGetTagsFromDocument gtfd4 = Misc.resultGetTagsFromDocument.RgtpFailAccessDenied;
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.AccessDeniedResult(gtfd4));
        }
        // This branch is separate from the COM access-denied fallback above and produces its own
        // result case, RgtpUnauthorizedAccessException.
        if (error is UnauthorizedAccessException)
        {
            Misc.resultGetTagsFromDocument gtfd5 = Misc.resultGetTagsFromDocument.RgtpUnauthorizedAccessException;
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.UnauthorizedAccessResult(gtfd5));
        }
        if (error is XmlException)
        {
            Misc.resultGetTagsFromDocument gtfd6 = Misc.resultGetTagsFromDocument.RgtpCorruptedProbablyWordTempFile;
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.ProbableWordTempFileResult(gtfd6));
        }
        // Rethrowing through ExceptionDispatchInfo keeps the original stack trace of the exception
        // instead of starting a new one, as a plain throw of the variable would.
        ExceptionDispatchInfo.Capture(error).Throw();
        // Never reached because Throw does not return; it exists only because every path of the
        // method must return a value.
        return null;
    }

    /* ===--- Metoda pro extrakci tagů ze staré Office OLE dokumentu a jeho custom properties ---=== */
    public static FSharpAsync<Misc.resultGetTagsFromDocument> getTagsFromOleDoc(string docPath)
    {
        // Everything is delayed, so nothing runs when this method is called, not even creation of
        // the COM object; the work starts only when the returned async is run, and the whole chain
        // is passed through Misc0.tryFinallyDisp.
        return Misc0.tryFinallyDisp<Misc.resultGetTagsFromDocument>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Misc.resultGetTagsFromDocument>(new metadataDocOle.GetTagsAsyncFactory(docPath)));
    }

    /// <summary>
    /// Each invocation calls GetEnumerator on the captured collection again rather than handing
    /// back one shared enumerator, so every caller starts from the first property.
    /// </summary>
    [Serializable]
    internal sealed class CustomPropertiesEnumeratorFactory : FSharpFunc<Unit, IEnumerator>
    {
        public DSOFile.CustomProperties props;

        [DebuggerNonUserCode] internal CustomPropertiesEnumeratorFactory(DSOFile.CustomProperties props) => this.props = props;

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.props.GetEnumerator();
        }
    }

    /// <summary>
    /// Stateless step function that advances an enumerator and returns false once the collection is
    /// exhausted, which happens on the first call for an empty collection. Because it holds no
    /// state, one shared Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorMoveNext : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode] internal EnumeratorMoveNext()
        {
        }

        public override bool Invoke(IEnumerator enumerator) => enumerator.MoveNext();

        internal static readonly metadataDocOle.EnumeratorMoveNext Instance = new metadataDocOle.EnumeratorMoveNext();
    }

    /// <summary>
    /// Reads the current element as a CustomProperty. It is valid only after MoveNext has returned
    /// true, and the cast throws InvalidCastException if the collection holds an element of another
    /// type.
    /// </summary>
    [Serializable]
    internal sealed class CustomPropertyCurrentSelector : FSharpFunc<IEnumerator, DSOFile.CustomProperty>
    {
        [DebuggerNonUserCode] internal CustomPropertyCurrentSelector()
        {
        }

        public override DSOFile.CustomProperty Invoke(IEnumerator enumerator) => (DSOFile.CustomProperty) enumerator.Current;

        internal static readonly metadataDocOle.CustomPropertyCurrentSelector Instance = new metadataDocOle.CustomPropertyCurrentSelector();
    }

    /// <summary>
    /// Completes the async continuation immediately with the stored value, without doing any work.
    /// SuccessWrapperSecond behaves identically.
    /// </summary>
    [Serializable]
    internal sealed class SuccessWrapperFirst : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal SuccessWrapperFirst(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed class SuccessWrapperSecond : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal SuccessWrapperSecond(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed partial class OpenDocumentComputation : FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>>
    {
        public string docPath;
        /// <summary>
        /// This is the same object that CloseDocumentCompensation receives, so the instance this
        /// computation works with is the one closed in the finally step.
        /// </summary>
        public DSOFile.OleDocumentPropertiesClass doc;

        [DebuggerNonUserCode] internal OpenDocumentComputation(string docPath, DSOFile.OleDocumentPropertiesClass doc)
        {
            this.docPath = docPath;
            this.doc = doc;
        }
    }

    /// <summary>
    /// Finally step of the try-finally built in OpenDocumentWithCleanup. It calls Close with false
    /// on the shared document whether the computation succeeded or threw.
    /// </summary>
    [Serializable]
    internal sealed class CloseDocumentCompensation : FSharpFunc<Unit, Unit>
    {
        public DSOFile.OleDocumentPropertiesClass doc;

        [DebuggerNonUserCode] internal CloseDocumentCompensation(DSOFile.OleDocumentPropertiesClass doc) => this.doc = doc;

        public override Unit Invoke(Unit unitVar)
        {
            this.doc.Close(false);
            // F# represents the unit value as null, so returning null here is the normal unit
            // result.
            return (Unit) null;
        }
    }

    /// <summary>
    /// Runs computation under an async try-finally, so compensation runs after the computation
    /// either completes or fails, and the outcome then passes on to the continuation.
    /// </summary>
    [Serializable]
    internal sealed class TryFinallyAsync : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Misc.resultGetTagsFromDocument> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> compensation;

        [DebuggerNonUserCode] internal TryFinallyAsync(FSharpAsync<Misc.resultGetTagsFromDocument> computation, FSharpFunc<Unit, Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncPrimitives.TryFinally<Misc.resultGetTagsFromDocument>(ctxt, this.computation, this.compensation);
    }

    /// <summary>
    /// Builds the innermost layer of the workflow: a new COM object for each run, plus the
    /// try-finally that guarantees it is closed.
    /// </summary>
    [Serializable]
    internal sealed class OpenDocumentWithCleanup : FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>>
    {
        public string docPath;

        [DebuggerNonUserCode] internal OpenDocumentWithCleanup(string docPath) => this.docPath = docPath;

        public override FSharpAsync<Misc.resultGetTagsFromDocument> Invoke(Unit unitVar)
        {
            // The COM object is created when this function is invoked, which is when the async
            // runs. If creation throws, the exception is still caught by the enclosing try-with,
            // because this function runs under Delay inside TryWithAsync.
            DSOFile.OleDocumentPropertiesClass doc = new DSOFile.OleDocumentPropertiesClass();
            // Delaying the computation puts the opening of the document inside the try-finally, so
            // a failure while opening still leads to Close being called on doc.
            FSharpAsync<Misc.resultGetTagsFromDocument> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Misc.resultGetTagsFromDocument>(new metadataDocOle.OpenDocumentComputation(this.docPath, doc));
            FSharpFunc<Unit, Unit> compensation = new metadataDocOle.CloseDocumentCompensation(doc);

            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.TryFinallyAsync(computation, compensation));
        }
    }

    /// <summary>
    /// Each of these wrapper classes completes with the result case chosen in
    /// ConvertExceptionToResult. They differ only in name, so adding another case needs only
    /// another wrapper of the same shape.
    /// </summary>
    [Serializable]
    internal sealed class InvalidFileResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal InvalidFileResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed class CorruptedFileResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal CorruptedFileResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Used for both the file-not-found and the directory-not-found exceptions.
    /// </summary>
    [Serializable]
    internal sealed class FileNotFoundResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal FileNotFoundResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed class FailOpenInAnotherAppResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal FailOpenInAnotherAppResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Chosen for one specific COM HRESULT; every other unknown COM error goes to
    /// AccessDeniedResult instead.
    /// </summary>
    [Serializable]
    internal sealed class DsofileDllNotRegisteredResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal DsofileDllNotRegisteredResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed class AccessDeniedResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal AccessDeniedResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    [Serializable]
    internal sealed class UnauthorizedAccessResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal UnauthorizedAccessResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Used for XmlException, giving the same result case as CorruptedFileResult.
    /// </summary>
    [Serializable]
    internal sealed class ProbableWordTempFileResult : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Misc.resultGetTagsFromDocument value;

        [DebuggerNonUserCode] internal ProbableWordTempFileResult(Misc.resultGetTagsFromDocument value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncActivation<Misc.resultGetTagsFromDocument>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Handler for the try-with. It always returns Some, so every exception is handed to
    /// ConvertExceptionToResult rather than left to propagate directly; exceptions that method does
    /// not recognise are rethrown from inside the handler.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToFallbackOption : FSharpFunc<Exception, FSharpOption<FSharpAsync<Misc.resultGetTagsFromDocument>>>
    {
        [DebuggerNonUserCode] internal ExceptionToFallbackOption()
        {
        }

        public override FSharpOption<FSharpAsync<Misc.resultGetTagsFromDocument>> Invoke(Exception x) => FSharpOption<FSharpAsync<Misc.resultGetTagsFromDocument>>.Some(metadataDocOle.ConvertExceptionToResult(x));

        internal static readonly metadataDocOle.ExceptionToFallbackOption ExceptionToFallbackInstance = new metadataDocOle.ExceptionToFallbackOption();
    }

    [Serializable]
    internal sealed class TryWithAsync : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Misc.resultGetTagsFromDocument> computation;

        [DebuggerNonUserCode] internal TryWithAsync(FSharpAsync<Misc.resultGetTagsFromDocument> computation) => this.computation = computation;

        /// <summary>
        /// The handler passed here is the shared stateless instance, so no handler is allocated per
        /// run.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncPrimitives.TryWith<Misc.resultGetTagsFromDocument>(ctxt, this.computation, metadataDocOle.ExceptionToFallbackOption.ExceptionToFallbackInstance);
    }

    /// <summary>
    /// Adds the try-with layer around OpenDocumentWithCleanup. Since the try-with encloses the
    /// try-finally, doc.Close has already run when an exception reaches ConvertExceptionToResult.
    /// </summary>
    [Serializable]
    internal sealed class OpenDocumentComputationFactory : FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>>
    {
        public string docPath;

        [DebuggerNonUserCode] internal OpenDocumentComputationFactory(string docPath) => this.docPath = docPath;

        public override FSharpAsync<Misc.resultGetTagsFromDocument> Invoke(Unit unitVar)
        {
            FSharpAsync<Misc.resultGetTagsFromDocument> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Misc.resultGetTagsFromDocument>(new metadataDocOle.OpenDocumentWithCleanup(this.docPath));
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.TryWithAsync(computation));
        }
    }

    /// <summary>
    /// Sequencing step: binder is invoked only after computation succeeds. If computation fails,
    /// binder is never called, so that failure propagates without passing through the try-with that
    /// the binder would have built.
    /// </summary>
    [Serializable]
    internal sealed class BindAsync : FSharpFunc<AsyncActivation<Misc.resultGetTagsFromDocument>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>> binder;

        [DebuggerNonUserCode] internal BindAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Misc.resultGetTagsFromDocument> ctxt) => AsyncPrimitives.Bind<Misc.resultGetTagsFromDocument, Unit>(ctxt, this.computation, this.binder);
    }

    /// <summary>
    /// Outermost delayed body. Each time the async is started it builds a fresh chain for the
    /// captured path, so separate runs never share a COM object.
    /// </summary>
    [Serializable]
    internal sealed class GetTagsAsyncFactory : FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>>
    {
        public string docPath;

        [DebuggerNonUserCode] internal GetTagsAsyncFactory(string docPath) => this.docPath = docPath;

        public override FSharpAsync<Misc.resultGetTagsFromDocument> Invoke(Unit unitVar)
        {
            // Tabbles_decl.bg() is bound first, so the document is opened only after it
            // completes.
            FSharpAsync<Unit> computation = Tabbles_decl.bg();
            // The binder ignores the unit result of bg() and builds the try-with layer only when
            // it is bound.
            FSharpFunc<Unit, FSharpAsync<Misc.resultGetTagsFromDocument>> binder = new metadataDocOle.OpenDocumentComputationFactory(this.docPath);
            return AsyncPrimitives.MakeAsync<Misc.resultGetTagsFromDocument>(new metadataDocOle.BindAsync(computation, binder));
        }
    }

    /// <summary>
    /// Behaves the same as CustomPropertiesEnumeratorFactory, returning a fresh enumerator over the
    /// captured collection on each call.
    /// </summary>
    [Serializable]
    internal sealed class CustomPropertiesEnumeratorProvider : FSharpFunc<Unit, IEnumerator>
    {
        public DSOFile.CustomProperties props;

        [DebuggerNonUserCode] internal CustomPropertiesEnumeratorProvider(DSOFile.CustomProperties props) => this.props = props;

        public override IEnumerator Invoke(Unit unitVar)
        {
            return this.props.GetEnumerator();
        }
    }

    /// <summary>
    /// Behaves the same as EnumeratorMoveNext: stateless and shared through a single static
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class EnumeratorAdvancer : FSharpFunc<IEnumerator, bool>
    {
        [DebuggerNonUserCode] internal EnumeratorAdvancer()
        {
        }

        public override bool Invoke(IEnumerator enumerator) => enumerator.MoveNext();

        internal static readonly metadataDocOle.EnumeratorAdvancer EnumeratorAdvancerInstance = new metadataDocOle.EnumeratorAdvancer();
    }

    /// <summary>
    /// Behaves the same as CustomPropertyCurrentSelector, including the InvalidCastException when
    /// an element is not a CustomProperty.
    /// </summary>
    [Serializable]
    internal sealed class CustomPropertyCurrentSelectorAlt : FSharpFunc<IEnumerator, DSOFile.CustomProperty>
    {
        [DebuggerNonUserCode] internal CustomPropertyCurrentSelectorAlt()
        {
        }

        public override DSOFile.CustomProperty Invoke(IEnumerator enumerator) => (DSOFile.CustomProperty) enumerator.Current;

        internal static readonly metadataDocOle.CustomPropertyCurrentSelectorAlt CustomPropertyCurrentSelectorAltInstance = new metadataDocOle.CustomPropertyCurrentSelectorAlt();
    }
}
