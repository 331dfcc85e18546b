using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TaggerLibCSharp;
using static Tabbles_decl;
using StampPair = System.Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>>;

/// <summary>
/// Walks of folders, sizes and dates, highlighting, XML and file content of MiscBeforeDb that no
/// file of the module held.
/// </summary>
public static partial class MiscBeforeDb
{
    /// <summary>
    /// One step of the walk of the taggables to do: a file is handed to funForEachFile, a folder
    /// is opened by DirectoryWalkRoot; the user stopping the walk raises
    /// UserAbortedGetFilesRecursive.
    /// </summary>
    internal sealed class CtsToDoTraversal : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachDir;
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachFile;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;
        public FSharpList<Tuple<string, bool>> ctsToDo;

        internal CtsToDoTraversal(FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort, FSharpList<Tuple<string, bool>> ctsToDo)
        {
            this.funForEachDir = funForEachDir;
            this.funForEachFile = funForEachFile;
            this.mustAbort = mustAbort;
            this.ctsToDo = ctsToDo;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (ctsToDo.IsEmpty)
            {
                return builder.Zero();
            }
            string path = ctsToDo.Head.Item1;
            bool isDir = ctsToDo.Head.Item2;
            FSharpList<Tuple<string, bool>> rest = ctsToDo.Tail;
            return builder.Bind(mustAbort.Invoke(null), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(abort =>
            {
                if (abort)
                {
                    throw new Misc.UserAbortedGetFilesRecursive();
                }
                if (isDir)
                {
                    return builder.Bind(DriveLogger.newDirectoryInfo(path), new DirectoryWalkRoot(funForEachDir, funForEachFile, mustAbort, rest));
                }
                return AsyncPrimitives.MakeAsync<Unit>(new BindWalkStep(funForEachFile.Invoke(path), new DirectoryWalkStep(funForEachDir, funForEachFile, mustAbort, rest)));
            }));
        }
    }

    /// <summary>
    /// A folder of the walk: it is handed to funForEachDir, then its subfolders and files are
    /// walked before the rest. A folder that no longer exists is skipped.
    /// </summary>
    internal sealed partial class DirectoryWalkRoot
    {
        public override FSharpAsync<Unit> Invoke(FSharpOption<DirectoryInfo> di)
        {
            if (di == null)
            {
                return TraverseCtsToDoAsync(funForEachDir, funForEachFile, mustAbort, rest);
            }
            DirectoryInfo dir = di.Value;
            FSharpList<Tuple<string, bool>> children = ListModule.OfSeq(
                dir.EnumerateDirectories().Select(d => new Tuple<string, bool>(d.FullName, true))
                    .Concat(dir.EnumerateFiles().Select(f => new Tuple<string, bool>(f.FullName, false))));
            return AsyncPrimitives.MakeAsync<Unit>(new BindWalkStep(funForEachDir.Invoke(dir.FullName), new DirectoryWalkStep(funForEachDir, funForEachFile, mustAbort, ListModule.Append(children, rest))));
        }
    }

    /// <summary>
    /// Walks the files and folders among the taggables; IcrUserAborted when the user stopped it.
    /// </summary>
    internal sealed class CtsRecursiveTraversal : FSharpFunc<Unit, FSharpAsync<Misc.iterCtsResult>>
    {
        public FSharpList<ctInDbFormat> cts;
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachDir;
        public FSharpFunc<string, FSharpAsync<Unit>> funForEachFile;
        public FSharpFunc<Unit, FSharpAsync<bool>> mustAbort;

        internal CtsRecursiveTraversal(FSharpList<ctInDbFormat> cts, FSharpFunc<string, FSharpAsync<Unit>> funForEachDir, FSharpFunc<string, FSharpAsync<Unit>> funForEachFile, FSharpFunc<Unit, FSharpAsync<bool>> mustAbort)
        {
            this.cts = cts;
            this.funForEachDir = funForEachDir;
            this.funForEachFile = funForEachFile;
            this.mustAbort = mustAbort;
        }

        public override FSharpAsync<Misc.iterCtsResult> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpList<Tuple<string, bool>> ctsToDo = ListModule.OfSeq(cts.OfType<ctInDbFormat.CtFile>().Select(f => new Tuple<string, bool>(f.Item.fiPath, f.Item.fiIsDir)));
            FSharpAsync<Misc.iterCtsResult> walk = builder.Bind(TraverseCtsToDoAsync(funForEachDir, funForEachFile, mustAbort, ctsToDo), FSharpFunc<Unit, FSharpAsync<Misc.iterCtsResult>>.FromConverter(u =>
                AsyncPrimitives.MakeAsync<Misc.iterCtsResult>(new ReturnIterCtsResult(Misc.iterCtsResult.IcrOk))));
            return builder.TryWith(walk, FSharpFunc<Exception, FSharpAsync<Misc.iterCtsResult>>.FromConverter(HandleUserAborted));
        }
    }

    internal sealed class UserAbortedResult : AsyncValue<Misc.iterCtsResult> { internal UserAbortedResult(Misc.iterCtsResult value) : base(value) { } }

    /// <summary>
    /// The size and the date of a taggable as texts: a folder has its date, a file both, other
    /// taggables neither. A file or folder that cannot be read gives None.
    /// </summary>
    internal sealed class CtsSizeAndDateCalculator : FSharpFunc<Unit, FSharpAsync<StampPair>>
    {
        public DateTime now;
        public ctInDbFormat ct;

        internal CtsSizeAndDateCalculator(DateTime now, ctInDbFormat ct)
        {
            this.now = now;
            this.ct = ct;
        }

        public override FSharpAsync<StampPair> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            ctInDbFormat.CtFile file = ct as ctInDbFormat.CtFile;
            if (file == null)
            {
                return builder.Return(new StampPair(null, null));
            }
            fileInDbFormat fi = file.Item;
            if (fi.fiIsDir)
            {
                return builder.TryWith(builder.Delay(new FileRecordDirectoryPairAsync(now, fi)), FSharpFunc<Exception, FSharpAsync<StampPair>>.FromConverter(HandleDirectoryAccessError));
            }
            FSharpAsync<StampPair> stamps = builder.TryWith(builder.Delay(new FileInDbCheck(now, fi)), FSharpFunc<Exception, FSharpAsync<StampPair>>.FromConverter(x => HandleNotSupportedFileInfo(fi, x)));
            return builder.TryWith(stamps, FSharpFunc<Exception, FSharpAsync<StampPair>>.FromConverter(HandleFileAccessError));
        }
    }

    /// <summary>
    /// A file whose date and size the system cannot give: neither is shown.
    /// </summary>
    internal static class NotSupportedFileInfoHandler
    {
        internal static readonly EmptyPairAsync Instance = EmptyPairAsync.Instance;
    }

    internal sealed class NotSupportedFileInfoFallback : AsyncBinding<StampPair, Unit> { internal NotSupportedFileInfoFallback(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<StampPair>> binder) : base(computation, binder) { } }

    /// <summary>
    /// Keeps the search terms that are not empty.
    /// </summary>
    internal sealed class SearchTermFilter : FSharpFunc<string, bool>
    {
        internal static readonly SearchTermFilter Instance = new SearchTermFilter();

        public override bool Invoke(string term)
        {
            return term != "";
        }
    }

    internal sealed class IgnoreResultHandler<a> : FSharpFunc<a, Unit>
    {
        internal static readonly IgnoreResultHandler<a> Instance = new IgnoreResultHandler<a>();

        public override Unit Invoke(a x)
        {
            return null;
        }
    }

    /// <summary>
    /// Writes the text into the text block with every occurrence of the terms (ignoring case)
    /// underlined and bold. With McMultiAllContains each term is looked for on its own.
    /// </summary>
    internal static void HighlightSearchTermsInTextblock(TextBlock tbl, Misc.matching_criterion crit, string origText, string[] terms, Unit unitVar)
    {
        string lower = origText.ToLowerInvariant();
        List<Tuple<int, int>> found = new List<Tuple<int, int>>();
        foreach (string term in terms)
        {
            string t = term.ToLowerInvariant();
            for (int i = lower.IndexOf(t, StringComparison.Ordinal); i >= 0; i = lower.IndexOf(t, i + t.Length, StringComparison.Ordinal))
            {
                found.Add(new Tuple<int, int>(i, t.Length));
            }
        }
        AppendHighlightedRuns(tbl, 0, origText, ListModule.OfSeq(found.OrderBy(p => p.Item1)));
    }

    /// <summary>
    /// Fills a text block with the text, the pattern's terms highlighted, each run then passed to
    /// format.
    /// </summary>
    internal sealed class HighlightTextBlockFunc : FSharpFunc<TextBlock, TextBlock>
    {
        public string pattern;
        public string text;
        public FSharpFunc<Run, Unit> format;

        internal HighlightTextBlockFunc(string pattern, string text, FSharpFunc<Run, Unit> format)
        {
            this.pattern = pattern;
            this.text = text;
            this.format = format;
        }

        public override TextBlock Invoke(TextBlock tbl)
        {
            tbl.Text = text;
            setBoldTextInTextblockIfPresent(tbl, pattern == "" ? null : FSharpOption<string>.Some(pattern), Misc.matching_criterion.McMultiAllContains);
            foreach (Run run in tbl.Inlines.OfType<Run>())
            {
                format.Invoke(run);
            }
            return tbl;
        }
    }

    /// <summary>
    /// How the date and the size are drawn after a file's name: smaller and grey.
    /// </summary>
    internal class DateFormatter : FSharpFunc<Run, Unit>
    {
        internal static readonly DateFormatter Instance = new DateFormatter();

        public override Unit Invoke(Run run)
        {
            run.Foreground = Brushes.Gray;
            run.FontSize = 11.0;
            return null;
        }
    }

    internal sealed class SizeFormatter : DateFormatter { }

    internal static TextBlock AppendDateIfPresent(FSharpOption<string> date, FSharpFunc<Run, Unit> sizeFormat, FSharpFunc<Run, Unit> dateFormat, TextBlock tbl) => appendRunIfPresent(date, dateFormat, tbl);

    internal static TextBlock AppendSizeIfPresent(FSharpOption<string> size, FSharpFunc<Run, Unit> sizeFormat, FSharpFunc<Run, Unit> dateFormat, TextBlock tbl) => appendRunIfPresent(size, sizeFormat, tbl);

    private static TextBlock appendRunIfPresent(FSharpOption<string> text, FSharpFunc<Run, Unit> format, TextBlock tbl)
    {
        if (text != null)
        {
            Run run = new Run("   " + text.Value);
            format.Invoke(run);
            tbl.Inlines.Add(run);
        }
        return tbl;
    }

    /// <summary>
    /// Shows the taggable's tags as text tabbles in the file item, when new tags are given, writes
    /// its name with the search pattern highlighted, its folder, size and date, and refreshes the
    /// item (FileItemRefreshStep: tag ball, enlarge, icon).
    /// </summary>
    internal sealed class UpdateTextTabblesAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public tabblesOfCt tabblesOfCt;
        public bool thereIsAFolderInAtb;
        public string pattern;
        public i_file_item ifi;
        public ctInDbFormat ct1;
        public wnd_file_panel fp;
        public userData uid;
        public FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, FSharpFunc<wnd_file_panel, FSharpFunc<ctInDbFormat, FSharpFunc<userData, FSharpList<ISelectableTabble>>>>> createTextTabbles;

        internal UpdateTextTabblesAsync(tabblesOfCt tabblesOfCt, bool thereIsAFolderInAtb, string pattern, i_file_item ifi, ctInDbFormat ct1, wnd_file_panel fp, userData uid, FSharpFunc<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>, FSharpFunc<wnd_file_panel, FSharpFunc<ctInDbFormat, FSharpFunc<userData, FSharpList<ISelectableTabble>>>>> createTextTabbles)
        {
            this.tabblesOfCt = tabblesOfCt;
            this.thereIsAFolderInAtb = thereIsAFolderInAtb;
            this.pattern = pattern;
            this.ifi = ifi;
            this.ct1 = ct1;
            this.fp = fp;
            this.uid = uid;
            this.createTextTabbles = createTextTabbles;
        }

        private const string tabblesPanelTag = "ifiTabbles";

        /// <summary>
        /// The panel that holds the item's tags: a WrapPanel placed right after the item's tags
        /// title, made on first use. Null when the title is not in a panel.
        /// </summary>
        internal static System.Windows.Controls.Panel tabblesPanelOf(i_file_item ifi)
        {
            System.Windows.Controls.TextBlock title = ifi.ifiLblTabblesTitle;
            System.Windows.Controls.Panel parent = title == null ? null : title.Parent as System.Windows.Controls.Panel;
            if (parent == null)
            {
                return null;
            }
            int at = parent.Children.IndexOf(title);
            if (at + 1 < parent.Children.Count)
            {
                System.Windows.Controls.WrapPanel next = parent.Children[at + 1] as System.Windows.Controls.WrapPanel;
                if (next != null && tabblesPanelTag.Equals(next.Tag))
                {
                    return next;
                }
            }
            System.Windows.Controls.WrapPanel wp = new System.Windows.Controls.WrapPanel();
            wp.Tag = tabblesPanelTag;
            parent.Children.Insert(at + 1, wp);
            return wp;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Bind(ctCalcSizeAndDate(DateTime.Now, ct1), FSharpFunc<StampPair, FSharpAsync<Unit>>.FromConverter(sizeDate =>
                builder.Bind(builder.Delay(new GetParentDirectory(ct1)), FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(folder =>
                builder.Bind(disp(), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u =>
            {
                tabblesOfCt.TocUseTheseTabbles use = tabblesOfCt as tabblesOfCt.TocUseTheseTabbles;
                FSharpOption<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>> mtags = use == null ? null : FSharpOption<FSharpList<logicalTabbleWithInitDataAndWhoAssignedIt>>.Some(use.item.ctiTags);
                if (use != null)
                {
                    FSharpList<ISelectableTabble> tabbles = createTextTabbles.Invoke(use.item.ctiTags).Invoke(fp).Invoke(ct1).Invoke(uid);
                    System.Windows.Controls.Panel wp = tabblesPanelOf(ifi);
                    if (wp != null)
                    {
                        wp.Children.Clear();
                        foreach (ISelectableTabble t in tabbles)
                        {
                            wp.Children.Add(t.ist_uiel);
                        }
                    }
                }
                string readableName = ct1 is ctInDbFormat.CtFile ? FileNameOrPath(((ctInDbFormat.CtFile)ct1).Item.fiPath) : Misc.getNameOfLogicalTaggable(ct1);
                FSharpAsync<Unit> refresh = new FileItemRefreshStep(ifi, ct1, readableName, sizeDate.Item1, sizeDate.Item2, mtags, folder).Invoke(null);
                // The refresh writes the texts without the search pattern; they are written again with it.
                initTextblockFileItemSide2(thereIsAFolderInAtb, pattern, ifi, readableName, folder, ct1, sizeDate.Item1, sizeDate.Item2);
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncChainStep(new ApplyFileInfoPopup(ifi, ct1, sizeDate.Item1, sizeDate.Item2).Invoke(null), new ReturnComputation3(refresh)));
            }))))));
        }
    }

    /// <summary>
    /// Applies updateXml to the XML that the shared data folder keeps for the file and saves it; the
    /// XML is made when the file has none yet.
    /// </summary>
    internal sealed class XmlProcessorAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<XElement, Unit> updateXml;
        public string fiPath;
        public string sharedFolder;

        internal XmlProcessorAsync(FSharpFunc<XElement, Unit> updateXml, string fiPath, string sharedFolder)
        {
            this.updateXml = updateXml;
            this.fiPath = fiPath;
            this.sharedFolder = sharedFolder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            string xmlPath = Misc.pathOfCloneFolderForXml(fiPath, sharedFolder) + ".xml";
            XDocument doc = File.Exists(xmlPath)
                ? XDocument.Load(xmlPath)
                : new XDocument(new XElement(XName.Get("file"), new XAttribute(XName.Get("path"), fiPath)));
            updateXml.Invoke(doc.Root);
            Directory.CreateDirectory(Path.GetDirectoryName(xmlPath));
            doc.Save(xmlPath);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Reads an XML file, plain or compressed with gzip: its root, or why it could not be read.
    /// </summary>
    public static Misc.xmlReadSuccessFailure readXmlMaybeZipped(string filePath)
    {
        try
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            Stream s = new MemoryStream(bytes);
            if (bytes.Length > 1 && bytes[0] == 0x1f && bytes[1] == 0x8b)
            {
                s = new GZipStream(s, CompressionMode.Decompress);
            }
            using (s)
            {
                return Misc.xmlReadSuccessFailure.NewXSuccess(XDocument.Load(s).Root);
            }
        }
        catch (Exception e) when (e is XmlException || e is InvalidDataException)
        {
            return Misc.xmlReadSuccessFailure.XFailureCorruptDb;
        }
        catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
        {
            return Misc.xmlReadSuccessFailure.NewXFailureNoAccessRights(e);
        }
    }

    /// <summary>
    /// The text of a file, for the search inside files; a folder has none. A file that cannot be
    /// read gives an empty text.
    /// </summary>
    internal sealed class FileContentForSearchAsync : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public ucTaskListItem task_list_item;
        public string fPathInDbFormatLower;
        public bool isDir;

        internal FileContentForSearchAsync(ucTaskListItem task_list_item, string fPathInDbFormatLower, bool isDir)
        {
            this.task_list_item = task_list_item;
            this.fPathInDbFormatLower = fPathInDbFormatLower;
            this.isDir = isDir;
        }

        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (isDir)
            {
                return builder.Return("");
            }
            return builder.TryWith(builder.Delay(FSharpFunc<Unit, FSharpAsync<string>>.FromConverter(u => builder.Return(File.ReadAllText(fPathInDbFormatLower)))),
                FSharpFunc<Exception, FSharpAsync<string>>.FromConverter(e => ReadContentErrorFallback(fPathInDbFormatLower, e)));
        }
    }

    /// <summary>
    /// Handles one file operation reported by the Explorer integration. The message is
    /// &lt;operation type="..."&gt; with a &lt;source path is_dir hResult [newName]/&gt; per item and,
    /// for a move, a &lt;destination path/&gt;: moves and renames are recorded for the database,
    /// deletions remove the files from it, new files are queued as created.
    /// </summary>
    internal static FSharpAsync<Unit> applyExplorerOperation(userData ud, XElement xml_expl, string operation, FSharpOption<string> unused)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        List<XElement> sourcL = xml_expl.Elements(XName.Get("source")).ToList();
        switch (operation)
        {
            case "move":
                {
                    XElement dest = xml_expl.Element(XName.Get("destination"));
                    if (dest == null)
                    {
                        LogExplorerParseError("move without destination");
                        return builder.Zero();
                    }
                    fileInDbFormat destLf = new fileInDbFormat(dest.Attribute(XName.Get("path")).Value, Environment.MachineName, ud.udOrganization, true);
                    FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>> files = sequenceOptions(sourcL.Select(s => builder.Delay(new FileInDbFromXmlAsync(ud, s))));
                    return AsyncPrimitives.MakeAsync<Unit>(new BindListAsync(files, new PasteFilesUpdateDb(destLf)));
                }
            case "rename":
                return builder.For(sourcL, new RenameElementHandler(ud, sourcL));
            case "delete":
                {
                    FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>> files = sequenceOptions(sourcL.Select(s => builder.Delay(new ParseFileEntry(ud, sourcL, s))));
                    return AsyncPrimitives.MakeAsync<Unit>(new BindFileListAsync(files, DeleteFilesBatch.Instance));
                }
            case "new":
                return builder.For(sourcL, RunPathInCriticalSection.Instance);
            default:
                LogExplorerParseError("type not recognized: " + operation);
                return builder.Zero();
        }
    }

    private static FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>> sequenceOptions(IEnumerable<FSharpAsync<FSharpOption<fileInDbFormat>>> steps)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        List<FSharpOption<fileInDbFormat>> results = new List<FSharpOption<fileInDbFormat>>();
        return builder.Bind(builder.For(steps, FSharpFunc<FSharpAsync<FSharpOption<fileInDbFormat>>, FSharpAsync<Unit>>.FromConverter(step =>
                builder.Bind(step, FSharpFunc<FSharpOption<fileInDbFormat>, FSharpAsync<Unit>>.FromConverter(r =>
                {
                    results.Add(r);
                    return builder.Zero();
                })))),
            FSharpFunc<Unit, FSharpAsync<FSharpList<FSharpOption<fileInDbFormat>>>>.FromConverter(u => builder.Return(ListModule.OfSeq(results))));
    }

    /// <summary>
    /// Sets the icon of a file item by what it shows: a mail, a web link, or a file's own icon or
    /// thumbnail.
    /// </summary>
    internal sealed partial class FileItemTypeStep
    {
        internal FileItemTypeStep(i_file_item ifi, ctInDbFormat ct)
        {
            this.FileItem = ifi;
            this.CtFormat = ct;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (CtFormat is ctInDbFormat.CtGen)
            {
                return new EmailIconAssigner(FileItem).Invoke(null);
            }
            if (CtFormat is ctInDbFormat.CtUrl)
            {
                return new ViewModeIconAssigner(FileItem).Invoke(null);
            }
            fileInDbFormat fi = ((ctInDbFormat.CtFile)CtFormat).Item;
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncIconLoadStep(iconOfFileAux(fi, iconSize.Large, gShowThumbnails, false), new TupleIconAssigner(FileItem)));
        }
    }

    /// <summary>
    /// Shows the tags of a taggable in its tag ball: hidden when there are none, the tag names as
    /// tool tip otherwise.
    /// </summary>
    internal sealed partial class TabbleTagsUpdateStep
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            TabbleBall.Visibility = tags.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
            TabbleBall.ToolTip = string.Join(", ", tags.Select(t => Misc.DescribeTabble(t.ltiaLt)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Refreshes a file item: its texts, the enlarge button that follows the mouse, its tags and
    /// its icon.
    /// </summary>
    internal sealed partial class FileItemRefreshStep
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            initTextblockFileItemSide2(false, "", FileItem, readable_name, folder, CtFormat, size, date);
            UIElement el = (UIElement)FileItem;
            RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseEnterAttach(el), new MouseEnterDetach(el), MouseEventHandlerFactory.Instance)
                .AddHandler(new MouseEventHandler(new EnlargeVisibilityHandler(FileItem).Invoke));
            RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseMoveAttach(el), new MouseMoveDetach(el), MouseMoveHandlerFactory.Instance)
                .AddHandler(new MouseEventHandler(new EnlargeVisibilityRelay(FileItem).Invoke));
            RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new MouseLeaveAttach(el), new MouseLeaveDetach(el), MouseLeaveHandlerFactory.Instance)
                .AddHandler(new MouseEventHandler(new EnlargeVisibilityWatcher(FileItem).Invoke));
            // An item laid out without a tabble ball has nowhere to show its tags.
            FSharpAsync<Unit> tagsStep = mtags == null || FileItem.ifiTabbleBall == null ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : new TabbleTagsUpdateStep(FileItem.ifiTabbleBall.Value, mtags.Value).Invoke(null);
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncChainStep(tagsStep, new FileItemTypeStep(FileItem, CtFormat)));
        }
    }
}

namespace Caching
{
    /// <summary>
    /// Program-wide values behind MiscBeforeDb's g-properties.
    /// </summary>
    internal static class GlobalSettings
    {
        internal static bool ShowThumbnails = true;
        internal static FSharpList<TaggerApi.IPlugin> Plugins = FSharpList<TaggerApi.IPlugin>.Empty;
        internal static bool LogOverlayHandlerEvents = false;
        internal static bool UseImageMagickInViewer = true;
        internal static readonly Queue<MiscBeforeDb.fileSystemWatcherEvent> FileSystemWatcherEventQueue = new Queue<MiscBeforeDb.fileSystemWatcherEvent>();
        internal static FSharpList<MiscBeforeDb.renameRecent> FilesRenamedRecently = FSharpList<MiscBeforeDb.renameRecent>.Empty;
    }
}

namespace App
{
    internal static class GlobalSettings
    {
        /// <summary>
        /// The extensions whose files the preview pane shows itself, without the shell.
        /// </summary>
        internal static readonly FSharpList<string> extensionsThatTabblesCanPreviewNatively = ListModule.OfSeq(new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".pdf", ".ai", ".psd", ".txt" });
    }
}

namespace TaggerApi
{
    /// <summary>
    /// A plug-in of the program. Plug-ins implement it, and the program keeps the loaded ones in
    /// MiscBeforeDb.gPlugins.
    /// </summary>
    public interface IPlugin
    {
    }
}

/// <summary>
/// Turns a GDI image, as PDF renderers and ImageMagick give it, into a WPF bitmap.
/// </summary>
public static class BitmapHelper
{
    public static BitmapSource ToBitmapSource(System.Drawing.Image image)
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
}
