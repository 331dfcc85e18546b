/*
 * Shows and edits the comments attached to a tagged item (a generic item, a URL or a file) and
 * renders picture previews of files. rebuildComments queries the database off the calling thread
 * through queryComments, then clears the comments panel and adds one row per returned comment.
 * initCommentsUserControl wires the add button, Esc key and Loaded event so that every insert and
 * every load ends in a rebuild. aggiorna_pic_nel_viewer turns a PDF or image file into frozen
 * bitmaps in the background and swaps them into a DockPanel on its dispatcher.
 * attivaPreviewDelFileInBg picks between that preview and an unsupported message by extension,
 * then starts the comments step for the file panel.
 */
using Db;
using ImageMagick;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using TaggerLibCSharp;
using static Tabbles_decl.prodForm;
using static Tabbles_decl.ctInDbFormat;
using static Tabbles_decl;

static public partial class comments
{

    /// <summary>
    /// Returns a cold async: nothing is cleared or queried until the caller starts it, as the Delay
    /// at the end defers the call to rebuild.
    /// </summary>
    static public FSharpAsync<Unit> rebuildComments(Tabbles_decl.ctInDbFormat ct2, ucComments uc, bool focusLastElement, FrameworkElement parentElementToDisableWhileQueryingDb
                                                    , Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Builds the query as a delayed async that first binds Tabbles_decl.bg(), so the stored
        // procedure runs only after that step completes, and only when started.
        FSharpAsync<ISingleResult<getCommentsOfTaggableResult>> queryComments(Tabbles_decl.userData uid, tabblesEntities dd)
        {
            return builder.Delay(FSharpFunc<Unit, FSharpAsync<ISingleResult<getCommentsOfTaggableResult>>>.FromConverter(_ =>
                builder.Bind(Tabbles_decl.bg(), FSharpFunc<Unit, FSharpAsync<ISingleResult<getCommentsOfTaggableResult>>>.FromConverter(_arg1 =>
                {
                    // The stored procedure takes the keys of all three item kinds; only the fields
                    // of ct2's own kind are filled and the rest are passed as null. For a CtUrl,
                    // only url, luDesc and luIdUserOwner are set.
                    string machineName = null, path = null, url = null, luDesc = null, lgDesc = null, lgCommandLine = null;
                    bool? isDir = null;
                    int? organization = null, luIdUserOwner = null, lgIdUserOwner = null;
                    if (ct2 is CtGen lg)
                    {
                        lgDesc = lg.Item.lgDesc;
                        lgCommandLine = lg.Item.lgCommandLine;
                        lgIdUserOwner = lg.Item.lgIdUserOwner;
                    }
                    else if (ct2 is CtUrl lu)
                    {
                        url = lu.Item.luUrl;
                        luDesc = lu.Item.luDesc;
                        luIdUserOwner = lu.Item.luIdUserOwner;
                    }
                    else
                    {
                        // Any ct2 that is neither CtGen nor CtUrl is cast to CtFile here.
                        Tabbles_decl.fileInDbFormat fi = ((CtFile)ct2).Item;
                        machineName = fi.fiMachineName;
                        path = fi.fiPath;
                        isDir = fi.fiIsDir;
                        organization = fi.fiOrganization;
                    }
                    // auth starts null and is written by the stored procedure through the ref
                    // parameter; failIfNoAuth is given that value before the result is returned.
                    Nullable<int> auth = null;
                    ISingleResult<getCommentsOfTaggableResult> res = dd.getCommentsOfTaggable(machineName, path, isDir, organization, url, luDesc, luIdUserOwner,
                                                                                            lgDesc, lgCommandLine, lgIdUserOwner, uid.udUserName, uid.udPassword, ref auth);
                    Misc.failIfNoAuth(auth);
                    return builder.Return(res);
                }))));
        }

        async Task rebuild()
        {
            // Old rows are removed before the query starts, so the panel is empty while the
            // database call is pending.
            uc.dp.Children.Clear();
            uc.MinHeight = 90;

            FSharpList<getCommentsOfTaggableResult> li;
            {
                Tabbles_decl.userData uid = Misc.getUid();
                // getListFromComputation receives a function from a tabblesEntities context to the
                // query, so it supplies the context and turns the single result into an F# list.
                li = await FSharpAsync.StartImmediateAsTask(
                    getListFromComputation(parentElementToDisableWhileQueryingDb
                                           , winOwnerToCenterSubwindowEditComment
                                           , FSharpFunc<tabblesEntities, FSharpAsync<ISingleResult<getCommentsOfTaggableResult>>>.FromConverter(dd => queryComments(uid, dd))),
                    null);
            };
            // These three locals are passed by ref to every addRowToComment call, so state written
            // while adding one row is seen by the next.
            int index = 0;
            TextBlock lblTemp = null;
            bool first2IsEditable = false;
            // Rows are added in descending idComment order: ids 7, 3 and 5 are added as 7, 5, 3.
            foreach (getCommentsOfTaggableResult co in li.OrderByDescending(c => c.idComment))
                addRowToComment(ct2, uc, focusLastElement, false, "", co, ref index, ref lblTemp, ref first2IsEditable, null);
        }

        // Wrapping rebuild() in Delay keeps it from running, and from clearing the panel, until
        // the returned async is started.
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => FSharpAsync.AwaitTask(rebuild())));
    }

    static public void initCommentsUserControl(ucComments uc, Tabbles_decl.ctInDbFormat ct2, FrameworkElement parentElementToDisableWhileQueryingDb
                , Window winOwnerToCenterSubwindowEditComment, FSharpOption<Window> winToCloseWhenEscPressed, FSharpOption<ScrollViewer> svParentIfInFilePanel)
    {
        Tabbles_decl.userData uid = Misc.getUid();
        uc.btnAddComment.Click += (object sender2, RoutedEventArgs e1) =>
        {
            // A text of only spaces counts as empty: an error box is shown and the control stays
            // enabled.
            if (uc.txtNewComment.Text.Trim() == "") { errBox(Tabbles_decl.sd(TaggerLibCSharp.Resource1.inputATextFirst)); return; }
            uc.IsEnabled = false; //"isEnabled = false" works even if one of the controls inside the user control has the focus: it is disabled too.

            async Task addComment()
            {
                // The text is read from the box now; the control is disabled, so it cannot change
                // before the insert runs.
                FSharpAsync<Unit> addToDb = dbAlways(new DelayedAddComment(ct2, uid, uc.txtNewComment.Text.TrimAnyUnsafe()));
                // The insert is awaited before the rebuild, so the new comment is in the list that
                // is read back; focusLastElement is true for this rebuild only.
                try
                {
                    await FSharpAsync.StartImmediateAsTask(
                        parentElementToDisableWhileQueryingDb.asyncDisableElementWhileRunningAsync(
                            Misc.asyncShowProgressAndResizeWindow(TaggerLibCSharp.Resource1.loading + " ...", winOwnerToCenterSubwindowEditComment, addToDb)),
                        null);
                    await FSharpAsync.StartImmediateAsTask(
                        rebuildComments(ct2, uc, true, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel), null);
                }
                finally
                {
                    // Enabled again whether the insert succeeds, fails or is cancelled.
                    uc.IsEnabled = true;
                }
            }

            // StartImmediate runs the handler's async on the UI thread up to its first await, so
            // the click handler returns without blocking.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => FSharpAsync.AwaitTask(addComment())));
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        };
        uc.txtNewComment.PreviewKeyDown += (object sender, KeyEventArgs e) =>
        {
            // winToCloseWhenEscPressed is None (null) when no window should close; Esc then does
            // nothing here.
            if (e.Key == Key.Escape && winToCloseWhenEscPressed != null) { winToCloseWhenEscPressed.Value.Close(); }
        }; //Using PreviewKeyUp or KeyUp is too late, it is too late to avoid the event to be handled also by the window.

        // The header shows the description for generic and URL items and only the file name for
        // files: a path C:\docs\a.txt shows a.txt.
        uc.lblFileName.Text = ct2 is CtGen lg ? lg.Item.lgDesc
                              : ct2 is CtUrl lu ? lu.Item.luDesc
                              : Path.GetFileName(((CtFile)ct2).Item.fiPath);
        // The comments are re-queried on every Loaded event. Focus is set after StartImmediate
        // returns at the first await, so the box gets focus while the query is still running.
        uc.Loaded += (object sender, RoutedEventArgs e) =>
        {
            FSharpAsync<Unit> computation = rebuildComments(ct2, uc, false, parentElementToDisableWhileQueryingDb, winOwnerToCenterSubwindowEditComment, svParentIfInFilePanel);
            FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
            uc.txtNewComment.Focus();
        };
    }

    /// <summary>
    /// Logs the failure and returns None (null), which loadPdfPages takes as no document and passes
    /// on as no pages.
    /// </summary>
    internal static FSharpAsync<FSharpOption<PdfDocument>> HandlePdfLoadError(Exception e)
    {
        string est = Tabbles_decl.stringOfException(e);
        myLog.logPrint("pdfviewer error: " + est, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpOption<PdfDocument>>(null);
    }

    /// <summary>
    /// Logs the failure and completes with unit, so the preview job ends without rethrowing the
    /// exception.
    /// </summary>
    internal static FSharpAsync<Unit> LogPdfErrorAndContinue(Exception e)
    {
        string est = Tabbles_decl.stringOfException(e);
        myLog.logPrint("pdfviewer error 2: " + est, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Logs the failure and returns None (null), so the viewer is cleared of pictures and given
    /// none.
    /// </summary>
    internal static FSharpAsync<FSharpOption<FSharpList<BitmapSource>>> HandleImageMagickError(Exception e)
    {
        string est = Tabbles_decl.stringOfException(e);
        myLog.logPrint("ImageMagick error: " + est, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpOption<FSharpList<BitmapSource>>>(null);
    }

    /// <summary>
    /// The rendering work is started with FSharpAsync.Start on the thread pool, so the method
    /// returns before any picture is loaded; only the final swap of children runs on the panel's
    /// dispatcher.
    /// </summary>
    static public void aggiorna_pic_nel_viewer(Tabbles_decl.ctInDbFormat ct, FSharpOption<TextBlock> txtToNeverRemoveFromDp, DockPanel dp, ScrollViewer sv, FSharpOption<Window> windowForTitle)
    {
        // The image is saved as PNG into memory and decoded again as a WPF BitmapImage. OnLoad
        // decodes during EndInit, so the stream can be disposed after return; Freeze lets the
        // bitmap be used on the UI thread after being made on a pool thread.
        BitmapSource bitmapSourceOfImage(System.Drawing.Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = ms;
                bi.EndInit();
                bi.Freeze();
                return bi;
            }
        }

        async Task<FSharpOption<PdfDocument>> loadPdfDocument(string fiPath)
        {
            try
            {
                // The whole file is read into memory first, so PdfDocument loads from a
                // MemoryStream rather than holding the file open.
                byte[] pdfBytes = File.ReadAllBytes(toLongPathIfNeeded(fiPath));
                return FSharpOption<PdfDocument>.Some(PdfDocument.Load(new MemoryStream(pdfBytes)));
            }
            catch (Exception e)
            {
                return await FSharpAsync.StartImmediateAsTask(HandlePdfLoadError(e), null);
            }
        }

        async Task<FSharpOption<FSharpList<BitmapSource>>> loadPdfPages(string fiPath)
        {
            FSharpOption<PdfDocument> pdfdocOrNull = await loadPdfDocument(fiPath);
            if (pdfdocOrNull == null) { return null; }
            // The document is disposed once its pages are rendered; only the frozen bitmaps are
            // kept.
            using (PdfDocument pdfdoc = pdfdocOrNull.Value)
            {
                List<BitmapSource> pages = new List<BitmapSource>();
                // At most the first 10 pages are rendered, at 96 dpi: a 25-page PDF yields pages 0
                // to 9, a 3-page PDF yields 3.
                for (int pageIndex = 0; pageIndex < Math.Min(10, pdfdoc.PageCount); pageIndex++)
                    using (System.Drawing.Image page = pdfdoc.Render(pageIndex, 96, 96, false))
                        pages.Add(bitmapSourceOfImage(page));
                return FSharpOption<FSharpList<BitmapSource>>.Some(ListModule.OfSeq(pages));
            }
        }

        async Task<FSharpOption<FSharpList<BitmapSource>>> loadImages(string fiPath)
        {
            try
            {
                List<BitmapSource> bitmaps = new List<BitmapSource>();
                // MagickImageCollection reads every frame of the file, so a multi-page TIFF or
                // animated GIF gives one bitmap per frame, each frozen for use on the UI thread.
                using (MagickImageCollection images = new MagickImageCollection(toLongPathIfNeeded(fiPath)))
                    foreach (MagickImage image in images)
                    {
                        BitmapSource bitmap = image.ToBitmapSource();
                        bitmap.Freeze();
                        bitmaps.Add(bitmap);
                    }
                return FSharpOption<FSharpList<BitmapSource>>.Some(ListModule.OfSeq(bitmaps));
            }
            catch (Exception e)
            {
                return await FSharpAsync.StartImmediateAsTask(HandleImageMagickError(e), null);
            }
        }

        async Task preview()
        {
            string filePath = getFileOrUrlFullpath(ct);
            // A path ending in .pdf, as tested by ciEndsWith, goes to the PDF renderer; every
            // other path goes to ImageMagick.
            FSharpOption<FSharpList<BitmapSource>> bitmapsOrNull = filePath.ciEndsWith(".pdf") ? await loadPdfPages(filePath) : await loadImages(filePath);
            dp.Dispatcher.Invoke(() =>
            {
                if (windowForTitle != null) { windowForTitle.Value.Title = Path.GetFileName(filePath); }
                // Children are copied with ToList before removal, since removing from the
                // collection being enumerated would throw. The text block given in
                // txtToNeverRemoveFromDp survives; with None every child is removed.
                foreach (UIElement child in dp.Children.OfType<UIElement>().ToList())
                    if (txtToNeverRemoveFromDp == null || child != txtToNeverRemoveFromDp.Value) { dp.Children.Remove(child); }
                // On a failed load bitmapsOrNull is None (null) and the panel is left without
                // pictures.
                if (bitmapsOrNull != null)
                    foreach (BitmapSource bitmap in bitmapsOrNull.Value)
                    {
                        System.Windows.Controls.Image wiImage = new System.Windows.Controls.Image();
                        wiImage.Source = bitmap;
                        wiImage.Margin = new Thickness(5);
                        DockPanel.SetDock(wiImage, Dock.Top);
                        dp.Children.Add(wiImage);
                    }
                // sv may be null, as when the panel's parent is not a ScrollViewer; the
                // null-conditional call then skips the scroll.
                sv?.ScrollToTop();
            });
        }

        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => FSharpAsync.AwaitTask(preview())));
        FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
    }

    /// <summary>
    /// Removes every thumbnail child except the message block, then shows that block with the
    /// unsupported text.
    /// </summary>
    internal static void ClearThumbnailsShowUnsupported(wnd_file_panel fp, Unit unit)
    {
        List<UIElement> toRemove = fp.dpThumbnail.Children.OfType<UIElement>().Where(el => el != fp.txtPreviewNotSupported).ToList();
        foreach (UIElement el in toRemove)
            fp.dpThumbnail.Children.Remove(el);
        fp.txtPreviewNotSupported.Visibility = Visibility.Visible;
        fp.txtPreviewNotSupported.Text = Tabbles_decl.sd(TaggerLibCSharp.Resource1.previewNotSupportedForThisFile);
    }

    static public void attivaPreviewDelFileInBg(Tabbles_decl.ctInDbFormat ct, wnd_file_panel fp)
    {
        // Returns before any preview or comments work when the product form is PfTabbles with item
        // 4.
        if (gProdForm is PfTabbles && ((PfTabbles)gProdForm).Item == 4) { return; }

        async Task preview()
        {
            try
            {
                string filePath = getFileOrUrlFullpath(ct);

                // photo.jpg matches .jpg and gets a picture preview; notes.txt matches no entry
                // and goes to the unsupported branch.
                string[] imgExtensionsList = new string[] {".pdf", ".tga", ".tif",".tiff",".tifx",".hdr",".ico",".bmp",".dds",".emf",".bpg",".exr",".gif",
                                                            ".jpg",".jpeg",".jng",".png",".psd",".raf",".wmf",".webp", ".heic", ".heif"};
                if (imgExtensionsList.Any(filePath.ciEndsWith))
                {
                    fp.Dispatcher.Invoke(() =>
                    {
                        fp.txtPreviewNotSupported.Visibility = Visibility.Collapsed;
                        // The picture preview keeps the message block in the panel but collapsed.
                        // The panel's parent is passed as the scroll viewer, or null if it is not
                        // one, and no window title is set.
                        aggiorna_pic_nel_viewer(ct, FSharpOption<TextBlock>.Some(fp.txtPreviewNotSupported), fp.dpThumbnail,
                                                fp.dpThumbnail.Parent as ScrollViewer, null);
                    });
                }
                else
                {
                    fp.Dispatcher.Invoke(() => ClearThumbnailsShowUnsupported(fp, null));
                }
            }
            catch (Exception e)
            {
                // Any exception from choosing the preview is logged and not rethrown, so this job
                // ends quietly.
                await FSharpAsync.StartImmediateAsTask(LogPdfErrorAndContinue(e), null);
            };
        }

        FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => FSharpAsync.AwaitTask(preview())));
        // The picture job runs on the thread pool and is not awaited; the comments step below
        // starts without waiting for it.
        FSharpAsync.Start(Misc.catchAsyncExcAndShowCrashExceptCanceled(computation), null);
        // The item's comments fill the pane below the pictures: the comments step of
        // PreviewFileAsync (comments.ViewSetupAndPreviewLoad), whose picture step is the job above. It builds controls, so
        // it starts on the calling thread, where disp() was asked whether to switch to the UI thread.
        FSharpAsync<Unit> commentsStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Tabbles_decl.disp(),
            FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => new CommentsContentSetter(ct, fp, new ucComments()).Invoke(null)));
        // StartImmediate begins the comments step on the current thread, so it reaches disp()
        // before control returns to the caller.
        FSharpAsync.StartImmediate(Misc.catchAsyncExcAndShowCrashExceptCanceled(AsyncPrimitives.MakeAsync(new TryWithComputation(commentsStep))), null);
    }

}
