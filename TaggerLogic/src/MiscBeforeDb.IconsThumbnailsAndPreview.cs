/*
 * Fills the labels of one file item in the file panel and builds F# async computations that
 * produce icons, thumbnails, preview checks and file text for searching. Each public async entry
 * point wraps a helper object in a delayed async, so nothing runs until the async is started, and
 * several of them are also passed through Misc0.tryFinallyDisp. The internal helpers take an
 * exception and either turn it into a fallback result (a generic icon, Tt_no, None, false, an
 * empty string or unit), often after logging it, or rethrow it with its original stack trace.
 * Thumbnails are JPEG files named by a SHA-256 hash of the database-format path.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;


public static partial class MiscBeforeDb
{
    /// <summary>
    /// Path labels are shown only when Misc.gShowFilePaths is on and thereIsAFolderInAtb is false.
    /// In the Normal, List and Bllw view modes the name label gets highlighted inlines with the
    /// date and size appended, and the method returns early. In every other mode the name is plain
    /// text with the pattern made bold, and size and date go into the separate labels of
    /// IHasFieldsForDateAndSize; fit must implement that interface in those modes or the cast
    /// throws InvalidCastException.
    /// </summary>
    public static void initTextblockFileItemSide2(
        bool thereIsAFolderInAtb,
        string pattern,
        i_file_item fit,
        string readableName,
        string filePathFull, //can be both a file or a folder

        Tabbles_decl.ctInDbFormat ct,

        FSharpOption<string> size, // used in new view mode
        FSharpOption<string> date)
    {
        // needs to be repeated because files can be brought in from another folder
        fit.ifiLblFileName.Inlines.Clear();

        // A null label means the current view has no path row, so there is nothing to set.
        if (fit.ifiLblFilePath != null)
        {
            if (Misc.gShowFilePaths && thereIsAFolderInAtb == false)
            {
                // CtGen items never show a path, even when file paths are turned on.
                if (ct is Tabbles_decl.ctInDbFormat.CtGen) fit.ifiLblFilePath.Visibility = Visibility.Collapsed;
                else
                {
                    fit.ifiLblFilePath.Text = filePathFull;
                    fit.ifiLblFilePath.Visibility = Visibility.Visible;
                }
            }
            else
            {
                fit.ifiLblFilePath.Visibility = Visibility.Collapsed;
            }
        }
        else
        {
            // no label in this type of file view, for example grid
        }

        // show path title
        if (fit.ifiLblFilePathTitle != null)
        {
            if (Misc.gShowFilePaths && !thereIsAFolderInAtb)
            {
                // Chooses the title by kind: CtUrl gets the localized "uri" text plus a colon,
                // CtGen gets an empty, collapsed title, and every other kind gets the localized
                // "folder" text plus a colon.
                fit.ifiLblFilePathTitle.Text = ct is Tabbles_decl.ctInDbFormat.CtUrl
                                                                            ? $"{Tabbles_decl.sd(Resource1.uri)}:"
                                                                            : ct is Tabbles_decl.ctInDbFormat.CtGen
                                                                                ? ""
                                                                                : $"{Tabbles_decl.sd(Resource1.folder)}:";
                fit.ifiLblFilePathTitle.Visibility = ct is Tabbles_decl.ctInDbFormat.CtUrl
                                                                            ? Visibility.Visible
                                                                            : ct is Tabbles_decl.ctInDbFormat.CtGen
                                                                                ? Visibility.Collapsed
                                                                                : Visibility.Visible;
            }
            else
            {
                fit.ifiLblFilePathTitle.Visibility = Visibility.Collapsed;
            }
        }
        else
        {
            // no label in this type of file view, for example grid
        }

        // show tabbles under files in search/filter info
        // fit.ifiLblTabblesTitle is null only in view "black on white labels".
        if (fit.ifiLblTabblesTitle != null)
        {
            if (Misc.gShowTabblesBelowFiles)
            {
                fit.ifiLblTabblesTitle.Text = Tabbles_decl.sd(Resource1.tags) + ":";
                fit.ifiLblTabblesTitle.Visibility = Visibility.Visible;
            }
            else
            {
                fit.ifiLblTabblesTitle.Visibility = Visibility.Collapsed;
            }
        }
        else
        {
            // file view without a label for string list of tabbles, such as view "black on white labels"
        }

        // Only these three modes take the inline-built name with appended date and size; the else
        // branch below covers all other modes.
        bool is_a_tabbles_view = Misc.gFileViewMode.Tag == Misc.View_files_mode.Normal
                                || Misc.gFileViewMode.Tag == Misc.View_files_mode.List
                                || Misc.gFileViewMode.Tag == Misc.View_files_mode.Bllw
                                ? true
                                : false;

        if (is_a_tabbles_view)
        {
            // colouring:
            AppendSizeIfPresent(size, SizeFormatter.Instance, DateFormatter.Instance,
                AppendDateIfPresent(date, SizeFormatter.Instance, DateFormatter.Instance,
                    CreateHighlightFunc(pattern, readableName, GetIgnoreResultHandler<Run>()).Invoke(fit.ifiLblFileName)));
            return;
        }
        else
        {
            fit.ifiLblFileName.Text = readableName;

            // With an empty pattern nothing is bolded. Otherwise the pattern is matched with
            // McMultiAllContains.
            if (string.Equals(pattern, "") == false)
            {
                setBoldTextInTextblockIfPresent(fit.ifiLblFileName, Microsoft.FSharp.Core.FSharpOption<string>.Some(pattern), Misc.matching_criterion.McMultiAllContains);
            }
            else
            {
                // nothing to do
            }

            IHasFieldsForDateAndSize withDateAndSize = (IHasFieldsForDateAndSize)fit;
            // A null FSharpOption is F# None, so a missing size or date leaves an empty label
            // rather than keeping old text.
            withDateAndSize.lblSize.Text = size != null ? size.Value : "";
            withDateAndSize.lblDate.Text = date != null ? date.Value : "";
        }
    }

    /// <summary>
    /// Delay defers the SmallIconAsync work until the async is run, so building this value touches
    /// neither the disk nor the shell.
    /// </summary>
    internal static FSharpAsync<ImageSource> IconOfPathSmall(
        string pathFull,
        bool accedoAlDisco,
        Misc.smallLarge subSize)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageSource>(new SmallIconAsync(pathFull, accedoAlDisco, subSize));
    }

    internal static FSharpAsync<ImageSource> IconOfPathJumbo(
        string pathFull,
        bool accedoAlDisco,
        Misc.regularJumbo subSize)
    {
        // Works like IconOfPathSmall, but with JumboIconAsync and a regular or jumbo size.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageSource>(new JumboIconAsync(pathFull, accedoAlDisco, subSize));
    }

    public static FSharpAsync<ImageSource> iconOfPathAuto2
      (
          iconSize size,
          string pathFull,
          bool accedoAlDisco
          )
    {
        // Unlike the small and jumbo variants, this one also goes through Misc0.tryFinallyDisp.
        return Misc0.tryFinallyDisp<ImageSource>(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageSource>(new AutoIconAsync(size, pathFull, accedoAlDisco)));
    }

    /// <summary>
    /// A COMException, ArgumentException or FileNotFoundException becomes the shared generic file
    /// icon. Any other exception is rethrown through ExceptionDispatchInfo, which keeps the
    /// original stack trace, so the final return null is never reached.
    /// </summary>
    internal static FSharpAsync<ImageSource> IconFallbackOnError(Exception e)
    {
        if (e is System.Runtime.InteropServices.COMException
            || e is ArgumentException
            || e is System.IO.FileNotFoundException)
        {
            ImageSource img = Globals.g_generic_file_icon;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<ImageSource>(img);
        }

        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    public static FSharpAsync<ImageSource> icon_of_file_from_registry_
        (
        iconSize purpose,
        Tabbles_decl.fileInDbFormat fi)
    {
        // IconFromRegistry does the work, chosen by the purpose size; the result is wrapped by
        // tryFinallyDisp.
        return Misc0.tryFinallyDisp<ImageSource>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImageSource>(new IconFromRegistry(purpose, fi)));
    }

    public static Microsoft.FSharp.Core.FSharpOption<string> thumbnail_path_of_file_path(string filepathDbFormat)
    {
        // The file name is the hex SHA-256 hash of the database-format path. The hash is the same
        // across runtimes and processes, so cached thumbnails are found again, and different paths
        // get different names.
        return Microsoft.FSharp.Core.FSharpOption<string>.Some(System.IO.Path.Combine(Misc.getThumbnailFolder2(), $"{StablePathHash(filepathDbFormat)}.jpg"));
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of the path and prints the 32-byte digest as 64 uppercase hex
    /// characters. BitConverter gives "AB-0C-…", and removing the dashes gives "AB0C…". The hash is
    /// case-sensitive, so paths that differ only in letter case get different thumbnail files.
    /// </summary>
    private static string StablePathHash(string path)
    {
        using (var sha = System.Security.Cryptography.SHA256.Create())
        {
            return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(path))).Replace("-", "");
        }
    }

    internal static FSharpAsync<thumb_trovato> ThumbnailErrorResult
      (
          string thpath,
          Exception e)
    {
        // A missing thumbnail file simply means no thumbnail was found.
        if (e is System.IO.FileNotFoundException)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<thumb_trovato>(thumb_trovato.Tt_no);
        }

        if (e is NotSupportedException)
        {
            // NotSupportedException also starts a slow-operation warning for the thumbnail path
            // before reporting no thumbnail.
            DriveLogger.warnIfTakesTooLong<Unit>(new SlowThumbnailWarning(thpath));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<thumb_trovato>(thumb_trovato.Tt_no);
        }

        // Any other IOException, such as a locked file, also reports no thumbnail. Exceptions of
        // other types are rethrown below with their original stack.
        if (e is System.IO.IOException)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<thumb_trovato>(thumb_trovato.Tt_no);
        }

        ExceptionDispatchInfo.Capture(e).Throw();
        return null;
    }

    /// <summary>
    /// IconFromThumb does the work; the result is a thumb_trovato value, and the error helper above
    /// maps the expected I/O failures to Tt_no.
    /// </summary>
    public static FSharpAsync<thumb_trovato> icon_of_file_from_thumb(Tabbles_decl.fileInDbFormat fi)
    {
        return Misc0.tryFinallyDisp<thumb_trovato>
           (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<thumb_trovato>(new IconFromThumb(fi)));
    }

    /// <summary>
    /// Logs the folder and the full exception text, then completes with unit, so a failure to
    /// create the folder does not stop the caller's async.
    /// </summary>
    internal static FSharpAsync<Unit> LogThumbnailDirError(
        string thumbFolder,
        Exception e)
    {
        myLog.logPrint("Error creating thumbnail dir: " + thumbFolder + " --- " + Tabbles_decl.stringOfException(e), null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public static FSharpAsync<Unit> createThumbnailOnDisk
      (
          Tabbles_decl.fileInDbFormat fi,
          BitmapSource bs)
    {
        // ThumbnailWriter saves the BitmapSource bs for the file fi; the result is wrapped by
        // tryFinallyDisp.
        return Misc0.tryFinallyDisp<Unit>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ThumbnailWriter(fi, bs)));
    }

    /// <summary>
    /// Takes ownership of hBitmap: the GDI handle is deleted in the finally block even when the
    /// conversion throws, so the caller must not use or free it afterwards. The result of
    /// DeleteObject is ignored.
    /// </summary>
    internal static BitmapSource CreateBitmapFromHandle(IntPtr hBitmap)
    {
        BitmapSource output;

        try
        {
            // Passing IntPtr.Zero means no palette, and Int32Rect.Empty converts the whole bitmap
            // rather than a sub-rectangle.
            output = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
        }
        finally
        {
            bool br = TaggerLibCSharp.WindowsThumbnailProvider.DeleteObject(hBitmap);
        }

        return output;
    }

    internal static FSharpAsync<Tuple<ImageSource, bool>>
    IconWithFlagFallback(Tabbles_decl.fileInDbFormat fi, int sizPixel)
    {
        // IconWithFlagAsync builds an icon at sizPixel pixels for the file. The paired bool is
        // returned with the image.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>(new IconWithFlagAsync(fi, sizPixel));
    }

    internal static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<ImageMagick.MagickImage>>
        LogImageMagickError(Exception e)
    {
        string msg = Tabbles_decl.stringOfException(e);

        // Logs the full exception text and returns None (a null FSharpOption), so an ImageMagick
        // failure yields no image instead of an error.
        myLog.logPrint("ImageMagick error: " + msg, null, false);
        Microsoft.FSharp.Core.FSharpOption<ImageMagick.MagickImage> output = null;

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Microsoft.FSharp.Core.FSharpOption<ImageMagick.MagickImage>>(output);
    }

    internal static FSharpAsync<Unit> LogThumbnailSaveErrorOne(Exception e)
    {
        // Logs only e.Message, not the full exception string, and completes with unit.
        myLog.logPrint("Error saving thumbnail to file: " + e.Message, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static FSharpAsync<Tuple<ImageSource, bool>>
    RethrowUnlessAccessViolation(Tabbles_decl.fileInDbFormat fi, int sizePixelIcon, Exception e)
    {
        // Only an AccessViolationException falls back to the plain icon from IconWithFlagFallback.
        // Every other exception is rethrown with its original stack, so the final return null is
        // never reached.
        if (e is AccessViolationException)
        {
            return IconWithFlagFallback(fi, sizePixelIcon);
        }
        else
        {
            ExceptionDispatchInfo.Capture(e).Throw();
        }
        return null;
    }

    internal static FSharpAsync<Microsoft.FSharp.Core.FSharpOption<PdfiumViewer.PdfDocument>>
        LogPdfViewerError(Exception e)
    {
        string msg = Tabbles_decl.stringOfException(e);

        // Logs the failure and returns None, so a PDF that cannot be opened yields no document
        // instead of throwing.
        myLog.logPrint("pdfviewer error: " + msg, null, false);
        Microsoft.FSharp.Core.FSharpOption<PdfiumViewer.PdfDocument> output = null;

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<Microsoft.FSharp.Core.FSharpOption<PdfiumViewer.PdfDocument>>(output);
    }

    internal static FSharpAsync<Unit> LogThumbnailSaveErrorTwo(Exception e)
    {
        // Logs only e.Message, not the full exception string, and completes with unit.
        myLog.logPrint("Error saving thumbnail to file: " + e.Message, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static FSharpAsync<Tuple<ImageSource, bool>>
    PdfPreviewErrorFallback(Tabbles_decl.fileInDbFormat fi, int sizePixelIcon, Exception e)
    {
        // Every exception is logged and then falls back to the plain icon at the same pixel size.
        string msg = Tabbles_decl.stringOfException(e);

        myLog.logPrint("pdfviewer error 2: " + msg, null, false);
        return IconWithFlagFallback(fi, sizePixelIcon);
    }

    internal static FSharpAsync<Unit> LogThumbnailSaveErrorThree(Exception e)
    {
        // Logs only e.Message, not the full exception string, and completes with unit.
        myLog.logPrint("Error saving thumbnail to file: " + e.Message, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    public static FSharpAsync<Tuple<ImageSource, bool>> iconOfFileAux
      (
          Tabbles_decl.fileInDbFormat fi,
          iconSize iconSize,
          bool userWantsToShowThumbnails,
          bool neverBuildThumbnailToAvoidLoop)
    {
        // AuxIconAsync receives both flags. The neverBuildThumbnailToAvoidLoop flag is passed
        // through unchanged, next to the user's thumbnail preference.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<ImageSource, bool>>
            (new AuxIconAsync(fi, iconSize, userWantsToShowThumbnails, neverBuildThumbnailToAvoidLoop));
    }

    public static FSharpList<string> _gExtensionsThatTabblesCanPreviewNatively
    {
        get
        {
            // Read from App.GlobalSettings on every access, so a change to the settings shows up
            // at once.
            return App.GlobalSettings.extensionsThatTabblesCanPreviewNatively;
        }
    }

    internal static bool IsPreviewableExtension(string path, Unit unitVar0)
    {
        // GetExtension keeps the leading dot, so "C:\a\Report.PDF" gives ".pdf", and a name with
        // no extension gives "". A null path makes GetExtension return null, and ToLowerInvariant
        // then throws a NullReferenceException. The unit argument is not read.
        string ext = System.IO.Path.GetExtension(path).ToLowerInvariant();
        return SeqModule.Exists<string>(new ExtensionMatcher(ext), _gExtensionsThatTabblesCanPreviewNatively);
    }

    internal static FSharpAsync<bool> PreviewCheckFailed(Exception e)
    {
        // Every exception means the file is treated as not previewable.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<bool>(false);
    }

    public static FSharpAsync<bool> fileSupportedForPreview(string path)
    {
        return Misc0.tryFinallyDisp<bool>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new PreviewSupportedAsync(path)));
    }

    internal static string FileNameOrPath(string path)
    {
        // GetFileName returns "" for a path that ends in a separator: "C:\docs\" gives "", so the
        // whole path is returned instead. A null path gives null back.
        string filePath = System.IO.Path.GetFileName(path);

        if (string.Equals(filePath, null) || string.Equals(filePath, ""))
        {
            return path;
        }
        else
        {
            return filePath;
        }
    }

    public static FSharpAsync<Unit> updateOrInitIfiBg<a>
      (
          tabblesOfCt tabblesOfCt,
          bool thereIsAFolderInAtb,
          string pattern,
          i_file_item ifi,
          Tabbles_decl.ctInDbFormat ct1,
          wnd_file_panel fp,
          a dp,
          Tabbles_decl.userData uid,
          FSharpFunc<FSharpList<Tabbles_decl.logicalTabbleWithInitDataAndWhoAssignedIt>,
                                          FSharpFunc<
                                          wnd_file_panel,
                                          FSharpFunc<Tabbles_decl.ctInDbFormat,
                                          FSharpFunc<Tabbles_decl.userData, FSharpList<ISelectableTabble>>>>
                                          > createTextTabbles)
    {
        // createTextTabbles is a curried function that takes the tabble list, the panel, the item
        // and the user data and returns the selectable tabbles. The dp argument is not passed on
        // to UpdateTextTabblesAsync.
        return Misc0.tryFinallyDisp<Unit>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new UpdateTextTabblesAsync(tabblesOfCt, thereIsAFolderInAtb, pattern, ifi, ct1, fp, uid, createTextTabbles)));
    }

    public static FSharpAsync<Unit> doSomethingWithXml(
        FSharpFunc<System.Xml.Linq.XElement, Unit> updateXml,
        string fiPath,
        string sharedFolder)
    {
        // XmlProcessorAsync receives the updateXml callback together with the file path and the
        // shared folder.
        return Misc0.tryFinallyDisp<Unit>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new XmlProcessorAsync(updateXml, fiPath, sharedFolder)));
    }

    internal static FSharpAsync<string> ReadContentErrorFallback(string fPathInDbFormatLower, Exception e)
    {
        // Logs the path and the full error, then returns an empty string, so a file that cannot be
        // read is searched as if it had no content.
        myLog.logPrint("error: skipped reading generic file content due to error. File: " + fPathInDbFormatLower + ", error = " + Tabbles_decl.stringOfException(e), null, false);

        string nullStr = "";
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<string>(nullStr);
    }

    public static FSharpAsync<string> getFileContentForSearchingText(ucTaskListItem task_list_item, string fPathInDbFormatLower, bool isDir)
    {
        // FileContentForSearchAsync gets the task list item, the lower-cased database-format path
        // and the isDir flag.
        return Misc0.tryFinallyDisp<string>
            (ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new FileContentForSearchAsync(task_list_item, fPathInDbFormatLower, isDir)));
    }

    /// <summary>
    /// An async continuation that completes the activation with the stored res at once, without
    /// suspending.
    /// </summary>
    [Serializable]
    internal sealed class AsyncResultFunc<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
    {
        public T res;

        internal AsyncResultFunc(T res)
        {
            this.res = res;
        }

        public override AsyncReturn Invoke(AsyncActivation<T> ctxt)
        {
            return AsyncActivation<T>.Success(ctxt, res);
        }
    }

    /// <summary>
    /// Logs how long a stored procedure took and then passes its result through unchanged. For
    /// example, with StartTime at 10:00:00 and Invoke called at 10:00:02.5, it logs "seconds 2.5".
    /// DateTime.Now is local time, so a clock change between start and end shifts the logged
    /// duration.
    /// </summary>
    [Serializable]
    internal sealed class TimedSprocLogger<T> : FSharpFunc<T, FSharpAsync<T>>
    {
        public string functionName;
        public DateTime StartTime;

        internal TimedSprocLogger(string functionName, DateTime startTime)
        {
            this.functionName = functionName;
            this.StartTime = startTime;
        }

        public override FSharpAsync<T> Invoke(T res)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(StartTime);
            myLog.logPrint("SPROC " + functionName + ": duration: seconds " + elapsed.TotalSeconds.ToString(), null, false);
            // Wraps res in an async through AsyncResultFunc, so callers can keep composing after
            // the timing log.
            return AsyncPrimitives.MakeAsync<T>(new AsyncResultFunc<T>(res));
        }
    }
}
