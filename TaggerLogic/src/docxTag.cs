/*
 * Reads the custom properties of a Word, Excel or PowerPoint package asynchronously and turns
 * every exception into a result case. getTagsFromOpenXml2 first binds Tabbles_decl.bg(). It then
 * opens a read stream on the path, opens the package chosen by file extension, and hands the
 * package's custom properties to PropertiesAsyncThunk. The stream and the package each get their
 * own TryFinally, so the package is disposed before the stream. Exceptions raised inside the
 * TryWith are mapped by ConvertExceptionToResult.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TagsResult = Misc.resultGetTagsFromDocument;

public static partial class docxTag
{
    /// <summary>
    /// HRESULT values compared against the code of an IOException to tell a locked file from a
    /// denied one.
    /// </summary>
    private const int HResultSharingViolation = unchecked((int)0x80070020);
    private const int HResultCannotAccessFile = unchecked((int)0x80070780);

    private static FSharpAsyncBuilder Builder
    {
        get { return ExtraTopLevelOperators.DefaultAsyncBuilder; }
    }

    /// <summary>
    /// The branches are tested in order. FileNotFoundException and DirectoryNotFoundException
    /// derive from IOException, so they must come before the IOException branch or they would reach
    /// the HRESULT checks instead.
    /// </summary>
    internal static FSharpAsync<TagsResult> ConvertExceptionToResult(Exception e)
    {
        TagsResult result;
        if (e is ArgumentOutOfRangeException)
        {
            result = TagsResult.NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(e.Message);
        }
        else if (e is XmlException)
        {
            result = TagsResult.NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(e.Message);
        }
        else if (e is FileFormatException)
        {
            result = TagsResult.RgtpCorruptedProbablyWordTempFile;
        }
        else if (e is FileNotFoundException || e is DirectoryNotFoundException)
        {
            result = TagsResult.RgtpFileNotFound;
        }
        else if (e is IOException)
        {
            // The HRESULT is read from the exception itself. If it equals HResultSharingViolation
            // the result is RgtpFailOpenInAnotherApp; any code other than the two constants falls
            // back to a case that carries the message.
            int hresult = Marshal.GetHRForException(e);
            if (hresult == HResultSharingViolation)
            {
                result = TagsResult.RgtpFailOpenInAnotherApp;
            }
            else if (hresult == HResultCannotAccessFile)
            {
                result = TagsResult.RgtpUnauthorizedAccessException;
            }
            else
            {
                result = TagsResult.NewRtgpIoExceptionFallbackMaybeNetworkNameNotAvailableStandby(e.Message);
            }
        }
        else if (e is UnauthorizedAccessException)
        {
            result = TagsResult.RgtpUnauthorizedAccessException;
        }
        else if (e is OpenXmlPackageException)
        {
            result = TagsResult.NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(e.Message);
        }
        else if (e is NullReferenceException)
        {
            result = TagsResult.NewRtgpPackageCorruptedMainPartMissingProbablyEmptyFile(e.Message);
        }
        else
        {
            result = TagsResult.NewRtgpOtherUnknownError(e);
        }
        // Wrapping the case in a completed async lets this method serve directly as the TryWith
        // handler.
        return Builder.Return(result);
    }

    public static FSharpAsync<TagsResult> getTagsFromOpenXml2(string docxPath)
    {
        // The inner Delay keeps the FileStream constructor inside TryWith. Without it, a missing
        // or locked file would throw while the workflow is being built, outside the handler.
        return Misc0.tryFinallyDisp<TagsResult>(Builder.Delay(FSharpFunc<Unit, FSharpAsync<TagsResult>>.FromConverter(unitVar =>
            Builder.Bind(
                Tabbles_decl.bg(),
                FSharpFunc<Unit, FSharpAsync<TagsResult>>.FromConverter(arg =>
                    Builder.TryWith(
                        Builder.Delay(FSharpFunc<Unit, FSharpAsync<TagsResult>>.FromConverter(u => OpenDocumentStreamAsync(docxPath))),
                        FSharpFunc<Exception, FSharpAsync<TagsResult>>.FromConverter(ConvertExceptionToResult)))))));
    }

    private static FSharpAsync<TagsResult> OpenDocumentStreamAsync(string docxPath)
    {
        // FileShare.ReadWrite lets the file open even while other handles have it open for reading
        // or writing.
        FileStream stream = new FileStream(docxPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // Opening the package is delayed so that it runs inside the TryFinally. This means the
        // stream is disposed even when the package fails to open.
        FSharpAsync<TagsResult> body = Builder.Delay(FSharpFunc<Unit, FSharpAsync<TagsResult>>.FromConverter(unitVar => OpenDocumentWithPropertiesAsync(docxPath, stream)));
        FSharpFunc<Unit, Unit> disposeStream = FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
        {
            myLog.disposeSafe(stream);
            // Null is the F# unit value.
            return null;
        });
        return Builder.TryFinally(body, disposeStream);
    }

    /// <summary>
    /// A missing part becomes None, which is null in F#; otherwise the part's Properties are
    /// wrapped in Some.
    /// </summary>
    private static FSharpOption<Properties> PropertiesOf(CustomFilePropertiesPart part)
    {
        if (part == null)
        {
            return null;
        }
        return FSharpOption<Properties>.Some(part.Properties);
    }

    private static FSharpAsync<TagsResult> OpenDocumentWithPropertiesAsync(string docxPath, FileStream stream)
    {
        Tuple<OpenXmlPackage, FSharpOption<Properties>> opened;
        // The extension alone picks the package class, and each package is opened read-only. Any
        // other extension goes to Tabbles_decl.fail2.
        if (Misc.extensionOfPathIs(docxPath, ".docx"))
        {
            WordprocessingDocument word = WordprocessingDocument.Open(stream, false);
            opened = Tuple.Create<OpenXmlPackage, FSharpOption<Properties>>(word, PropertiesOf(word.CustomFilePropertiesPart));
        }
        else if (Misc.extensionOfPathIs(docxPath, ".xlsx"))
        {
            SpreadsheetDocument sheet = SpreadsheetDocument.Open(stream, false);
            opened = Tuple.Create<OpenXmlPackage, FSharpOption<Properties>>(sheet, PropertiesOf(sheet.CustomFilePropertiesPart));
        }
        else if (Misc.extensionOfPathIs(docxPath, ".pptx"))
        {
            PresentationDocument presentation = PresentationDocument.Open(stream, false);
            opened = Tuple.Create<OpenXmlPackage, FSharpOption<Properties>>(presentation, PropertiesOf(presentation.CustomFilePropertiesPart));
        }
        else
        {
            opened = Tabbles_decl.fail2<Tuple<OpenXmlPackage, FSharpOption<Properties>>>("office file not supported ej8e8fj");
        }

        FSharpOption<Properties> props = opened.Item2;
        OpenXmlPackage doc = opened.Item1;
        // The package is already open here, so disposeDoc runs after the thunk's work whether it
        // completes or fails.
        FSharpAsync<TagsResult> body = Builder.Delay(new PropertiesAsyncThunk(props));
        FSharpFunc<Unit, Unit> disposeDoc = FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
        {
            myLog.disposeSafe(doc);
            return null;
        });
        return Builder.TryFinally(body, disposeDoc);
    }

    [Serializable]
    internal sealed partial class PropertiesAsyncThunk : FSharpFunc<Unit, FSharpAsync<TagsResult>>
    {
        public FSharpOption<Properties> props;

        internal PropertiesAsyncThunk(FSharpOption<Properties> props)
        {
            this.props = props;
        }
    }
}
