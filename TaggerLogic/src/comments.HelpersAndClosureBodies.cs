using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Db;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// The comments helpers that no file of the module held, written from their callers: the
/// database access with retry, the rows of the comment list, the string and path helpers and the
/// Invoke bodies of the closures whose other parts the module has.
/// </summary>
public static partial class comments
{
    // ---------------------------------------------------------------------------------------
    // String, path and element helpers
    // ---------------------------------------------------------------------------------------

    /// <summary>
    /// The text without control characters other than tab and line breaks, which a stored
    /// comment must not carry, and without leading and trailing white space.
    /// </summary>
    public static string TrimAnyUnsafe(this string s)
    {
        if (s == null)
        {
            return "";
        }
        StringBuilder sb = new StringBuilder(s.Length);
        foreach (char c in s)
        {
            if (!char.IsControl(c) || c == '\t' || c == '\r' || c == '\n')
            {
                sb.Append(c);
            }
        }
        return sb.ToString().Trim();
    }

    /// <summary>
    /// Whether s ends with suffix, whatever the case of the letters.
    /// </summary>
    public static bool ciEndsWith(this string s, string suffix)
    {
        if (s == null || suffix == null)
        {
            return false;
        }
        return s.EndsWith(suffix, StringComparison.OrdinalIgnoreCase);
    }

    private const int maxShortPath = 259;

    /// <summary>
    /// The path in the \\?\ form that lets Windows open paths longer than MAX_PATH; a path short
    /// enough, or already in that form, comes back as it is. A UNC path \\server\share\x becomes
    /// \\?\UNC\server\share\x.
    /// </summary>
    public static string toLongPathIfNeeded(string path)
    {
        if (string.IsNullOrEmpty(path) || path.Length <= maxShortPath || path.StartsWith(@"\\?\", StringComparison.Ordinal))
        {
            return path;
        }
        if (path.StartsWith(@"\\", StringComparison.Ordinal))
        {
            return @"\\?\UNC\" + path.Substring(2);
        }
        return @"\\?\" + path;
    }

    /// <summary>
    /// What the item points to: the path of a file or folder, the address of a web link, the
    /// command line of any other item.
    /// </summary>
    public static string getFileOrUrlFullpath(ctInDbFormat ct)
    {
        if (ct is ctInDbFormat.CtUrl)
        {
            return ((ctInDbFormat.CtUrl)ct).Item.luUrl;
        }
        if (ct is ctInDbFormat.CtGen)
        {
            return ((ctInDbFormat.CtGen)ct).Item.lgCommandLine;
        }
        return ((ctInDbFormat.CtFile)ct).Item.fiPath;
    }

    /// <summary>
    /// Shows an error message box over the program's active window.
    /// </summary>
    internal static void errBox(string text)
    {
        Window owner = null;
        if (Application.Current != null)
        {
            owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
        }
        TaggerLibCSharp.MessageBox.Show(text, sd(Resource1.error), owner, MessageBoxButton.OK, false);
    }

    /// <summary>
    /// Runs the computation with the element disabled, so the user cannot act on it twice; the
    /// element is enabled again when the computation ends, whether it returns or fails.
    /// </summary>
    public static FSharpAsync<T> asyncDisableElementWhileRunningAsync<T>(this FrameworkElement el, FSharpAsync<T> computation)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ =>
        {
            el.Dispatcher.Invoke(() => el.IsEnabled = false);
            return builder.TryFinally(computation, FSharpFunc<Unit, Unit>.FromConverter(__ =>
            {
                el.Dispatcher.Invoke(() => el.IsEnabled = true);
                return null;
            }));
        }));
    }

    // ---------------------------------------------------------------------------------------
    // Database access
    // ---------------------------------------------------------------------------------------

    /// <summary>
    /// Runs f on a context opened on the program's database, trying again for as long as the
    /// database fails (retry.retryOnSqlError, which offers the SQL-error popup meanwhile); the
    /// context is disposed when f's computation ends.
    /// </summary>
    internal static FSharpAsync<T> dbAlways<T>(FSharpFunc<tabblesEntities, FSharpAsync<T>> f)
    {
        return retry.retryOnSqlError<T>(null, "dbAlways",
            FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => sqlServerInterop.execStoredProcWithLinqAux<T>(false, configFile.getConnectionStringSqlDirect(), f)));
    }

    /// <summary>
    /// The rows of a stored procedure's result, read while the context that ran it is open, so
    /// they can still be enumerated after it is disposed.
    /// </summary>
    internal sealed class MaterializedResult<T> : ISingleResult<T>
    {
        private readonly List<T> rows;
        private readonly object returnValue;

        internal MaterializedResult(ISingleResult<T> source)
        {
            rows = source == null ? new List<T>() : source.ToList();
            returnValue = source == null ? null : source.ReturnValue;
        }

        public object ReturnValue => returnValue;

        public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => rows.GetEnumerator();

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Runs the query f on the database while el is disabled and, if it takes a while, a progress
    /// window centred on win is up; gives the rows as a list.
    /// </summary>
    internal static FSharpAsync<FSharpList<T>> getListFromComputation<T>(FrameworkElement el, Window win, FSharpFunc<tabblesEntities, FSharpAsync<ISingleResult<T>>> f)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        FSharpAsync<FSharpList<T>> query = dbAlways(FSharpFunc<tabblesEntities, FSharpAsync<FSharpList<T>>>.FromConverter(dd =>
            builder.Bind(f.Invoke(dd), FSharpFunc<ISingleResult<T>, FSharpAsync<FSharpList<T>>>.FromConverter(res =>
                builder.Return(res == null ? FSharpList<T>.Empty : ListModule.OfSeq(res))))));
        return el.asyncDisableElementWhileRunningAsync(Misc.asyncShowProgressAndResizeWindow(Resource1.loading + " ...", win, query));
    }

    /// <summary>
    /// The key of the item in the comment procedures: the fields of its kind, null for the others.
    /// </summary>
    private sealed class TaggableKey
    {
        internal string fiMachineName, fiPath, uUrl, uDesc, gDesc, gCmdLine;
        internal bool? fiIsDir;
        internal int? fiOrg, uIdOwner, gIdOwner;

        internal TaggableKey(ctInDbFormat ct)
        {
            if (ct is ctInDbFormat.CtGen)
            {
                var lg = ((ctInDbFormat.CtGen)ct).Item;
                gDesc = lg.lgDesc;
                gCmdLine = lg.lgCommandLine;
                gIdOwner = lg.lgIdUserOwner;
            }
            else if (ct is ctInDbFormat.CtUrl)
            {
                var lu = ((ctInDbFormat.CtUrl)ct).Item;
                uUrl = lu.luUrl;
                uDesc = lu.luDesc;
                uIdOwner = lu.luIdUserOwner;
            }
            else
            {
                var fi = ((ctInDbFormat.CtFile)ct).Item;
                fiMachineName = fi.fiMachineName;
                fiPath = fi.fiPath;
                fiIsDir = fi.fiIsDir;
                fiOrg = fi.fiOrganization;
            }
        }
    }

    /// <summary>
    /// Reads the comments of an item for the user, on a background thread. The rows are read
    /// before the context is disposed.
    /// </summary>
    [Serializable]
    internal sealed class CommentsFetchDelay : FSharpFunc<tabblesEntities, FSharpAsync<ISingleResult<getCommentsOfTaggableResult>>>
    {
        public ctInDbFormat ct;
        public userData uid;

        internal CommentsFetchDelay(ctInDbFormat ct, userData uid)
        {
            this.ct = ct;
            this.uid = uid;
        }

        public override FSharpAsync<ISingleResult<getCommentsOfTaggableResult>> Invoke(tabblesEntities dd)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<ISingleResult<getCommentsOfTaggableResult>>>.FromConverter(_ =>
            {
                TaggableKey k = new TaggableKey(ct);
                int? auth = null;
                ISingleResult<getCommentsOfTaggableResult> res = dd.getCommentsOfTaggable(k.fiMachineName, k.fiPath, k.fiIsDir, k.fiOrg, k.uUrl, k.uDesc, k.uIdOwner,
                    k.gDesc, k.gCmdLine, k.gIdOwner, uid.udUserName, uid.udPassword, ref auth);
                ISingleResult<getCommentsOfTaggableResult> rows = new MaterializedResult<getCommentsOfTaggableResult>(res);
                Misc.failIfNoAuth(auth);
                return builder.Return(rows);
            }));
        }
    }

    /// <summary>
    /// Deletes one comment of an item (the comment is known by its text and creation date), on a
    /// background thread, and ends back on the UI thread, where the panel is enabled again. A
    /// comment that is no longer there is logged; the list rebuilt after the delete shows what the
    /// database holds.
    /// </summary>
    [Serializable]
    internal sealed class DeleteCommentEntry : FSharpFunc<tabblesEntities, FSharpAsync<Unit>>
    {
        public ctInDbFormat ct;
        public userData uid;
        public getCommentsOfTaggableResult co;

        internal DeleteCommentEntry(ctInDbFormat ct, userData uid, getCommentsOfTaggableResult co)
        {
            this.ct = ct;
            this.uid = uid;
            this.co = co;
        }

        public override FSharpAsync<Unit> Invoke(tabblesEntities dd)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Bind(bg(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                TaggableKey k = new TaggableKey(ct);
                int? auth = null;
                int? error = null;
                dd.deleteComment(co.commentText, co.dateCreated, k.fiMachineName, k.fiPath, k.fiIsDir, k.fiOrg, k.uUrl, k.uDesc, k.uIdOwner,
                    k.gDesc, k.gCmdLine, k.gIdOwner, uid.udUserName, uid.udPassword, ref auth, ref error);
                Misc.failIfNoAuth(auth);
                if (error.HasValue && error.Value != 0)
                {
                    myLog.logPrint("deleteComment: the database gave error " + error.Value, null, false);
                }
                return disp();
            }));
        }
    }

    /// <summary>
    /// After a delete: wakes the thread that updates the file panels, which then shows the item's
    /// new state.
    /// </summary>
    [Serializable]
    internal sealed class WakeFilePanelAfterDelete : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly WakeFilePanelAfterDelete WakeFilePanelAfterDeleteInstance = new WakeFilePanelAfterDelete();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Misc.wakeUpThreadWhoUpdatesFilePanel();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    // ---------------------------------------------------------------------------------------
    // The rows of the comment list
    // ---------------------------------------------------------------------------------------

    /// <summary>
    /// Adds one comment as a row at the top of the list in uc.dp: author and date above the text,
    /// and a delete link when the database says the user may edit or delete it. index counts the
    /// rows added, lblTemp is left on the text of the last row and first2IsEditable says whether
    /// the first row can be edited. With focusLastElement the row is brought into view, so after
    /// the last call the last row is. A non-empty highlight is marked in the text when isSearch is
    /// set.
    /// </summary>
    internal static void addRowToComment(ctInDbFormat ct2, ucComments uc, bool focusLastElement, bool isSearch, string highlight,
        getCommentsOfTaggableResult co, ref int index, ref TextBlock lblTemp, ref bool first2IsEditable, Window winOwnerToCenterSubwindowEditComment)
    {
        bool canEdit = co.canEditOrDelete == 1;
        StackPanel row = new StackPanel();
        row.Margin = new Thickness(0, 2, 0, 6);

        DockPanel header = new DockPanel();
        TextBlock author = new TextBlock();
        author.Foreground = Brushes.Gray;
        author.Text = (co.userName ?? "") + "  " + co.dateModified.ToString("g");
        header.Children.Add(author);
        if (canEdit)
        {
            TextBlock delete = new TextBlock();
            delete.Text = sd(Resource1.delete);
            delete.Foreground = Brushes.Blue;
            delete.Cursor = System.Windows.Input.Cursors.Hand;
            delete.Margin = new Thickness(8, 0, 0, 0);
            DockPanel.SetDock(delete, Dock.Right);
            header.Children.Insert(0, delete);
            DeleteCommentConfirmation confirm = new DeleteCommentConfirmation(ct2, uc, uc, winOwnerToCenterSubwindowEditComment, null, Misc.getUid(), co);
            delete.MouseLeftButtonUp += (s, e) => confirm.Invoke();
        }
        row.Children.Add(header);

        TextBlock text = new TextBlock();
        text.TextWrapping = TextWrapping.Wrap;
        string body = co.commentText ?? "";
        int at = isSearch && !string.IsNullOrEmpty(highlight) ? body.IndexOf(highlight, StringComparison.OrdinalIgnoreCase) : -1;
        if (at < 0)
        {
            text.Text = body;
        }
        else
        {
            text.Inlines.Add(new System.Windows.Documents.Run(body.Substring(0, at)));
            System.Windows.Documents.Run hit = new System.Windows.Documents.Run(body.Substring(at, highlight.Length));
            hit.Background = Brushes.Yellow;
            text.Inlines.Add(hit);
            text.Inlines.Add(new System.Windows.Documents.Run(body.Substring(at + highlight.Length)));
        }
        row.Children.Add(text);

        DockPanel.SetDock(row, Dock.Top);
        uc.dp.Children.Add(row);

        if (index == 0)
        {
            first2IsEditable = canEdit;
        }
        index = index + 1;
        lblTemp = text;
        if (focusLastElement)
        {
            text.BringIntoView();
        }
    }

    // ---------------------------------------------------------------------------------------
    // Invoke bodies and pieces of the closures
    // ---------------------------------------------------------------------------------------

    internal sealed partial class CommentsQueryResultHandler
    {
        /// <summary>
        /// Shows the rows read (newest first) in place of the old ones, on the UI thread; then the
        /// file panel, when the comments are in it, is scrolled to the bottom and the element
        /// disabled for the query is enabled again.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(ISingleResult<getCommentsOfTaggableResult> rows)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            List<getCommentsOfTaggableResult> list = rows == null ? new List<getCommentsOfTaggableResult>() : rows.ToList();
            return builder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
            {
                CommentsControl.dp.Children.Clear();
                int index = 0;
                TextBlock lblTemp = null;
                bool first2IsEditable = false;
                foreach (getCommentsOfTaggableResult co in list.OrderByDescending(c => c.idComment))
                {
                    addRowToComment(CommentTarget, CommentsControl, focusLastElement, false, "", co, ref index, ref lblTemp, ref first2IsEditable, winOwnerToCenterSubwindowEditComment);
                }
                FSharpAsync<Unit> rest = builder.Delay(new ScrollAndEnableStep(parentElementToDisableWhileQueryingDb, svParentIfInFilePanel));
                return AsyncPrimitives.MakeAsync<Unit>(new DelayedBindStep(builder.Zero(), new ReturnPrebuiltStep(rest)));
            }));
        }
    }

    internal sealed partial class RebuildThenFocusCommentBox
    {
        internal RebuildThenFocusCommentBox(ucComments commentControl, ctInDbFormat commentRecord, FrameworkElement parentElementToDisableWhileQueryingDb, Window winOwnerToCenterSubwindowEditComment, FSharpOption<ScrollViewer> svParentIfInFilePanel, bool siamoNelFilePanel)
        {
            this.commentControl = commentControl;
            this.commentRecord = commentRecord;
            this.parentElementToDisableWhileQueryingDb = parentElementToDisableWhileQueryingDb;
            this.winOwnerToCenterSubwindowEditComment = winOwnerToCenterSubwindowEditComment;
            this.svParentIfInFilePanel = svParentIfInFilePanel;
            this.siamoNelFilePanel = siamoNelFilePanel;
        }
    }

    /// <summary>
    /// Runs the first computation and then the binder on its result.
    /// </summary>
    internal sealed class AsyncChainStep : AsyncBinding<Unit, Unit> { internal AsyncChainStep(FSharpAsync<Unit> c, FSharpFunc<Unit, FSharpAsync<Unit>> b) : base(c, b) { } }

    /// <summary>
    /// Loads the icon and then hands it (with its flag) to the binder that shows it.
    /// </summary>
    internal sealed class IconLoadBindStep : AsyncBinding<Unit, Tuple<ImageSource, bool>> { internal IconLoadBindStep(FSharpAsync<Tuple<ImageSource, bool>> c, FSharpFunc<Tuple<ImageSource, bool>, FSharpAsync<Unit>> b) : base(c, b) { } }

    internal sealed partial class BoundComputation
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    internal sealed partial class UnitBindState
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }

    /// <summary>
    /// A failure while showing a file in the viewer: logged, and the viewer stays as it is.
    /// </summary>
    internal static FSharpAsync<Unit> HandleLoadError(Exception e)
    {
        myLog.logPrint("pdfviewer error: " + stringOfException(e), null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// A failure while previewing the selected file in the file panel: logged only, as
    /// attivaPreviewDelFileInBg does (LogPdfErrorAndContinue).
    /// </summary>
    internal static FSharpAsync<Unit> HandlePreviewError(Exception e)
    {
        return LogPdfErrorAndContinue(e);
    }
}
