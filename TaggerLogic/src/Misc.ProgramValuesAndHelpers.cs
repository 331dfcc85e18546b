using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Functions, program-wide values and closures of Misc that no file of the module held, written
/// from their callers.
/// </summary>
public static partial class Misc
{
    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

    /// <summary>
    /// The logged-in user; None before login.
    /// </summary>
    public static FSharpOption<userData> gUid2 { get; set; } = null;

    public static userData getUid()
    {
        if (gUid2 == null)
        {
            return fail2<userData>("getUid: no user logged in yet");
        }
        return gUid2.Value;
    }

    public static file_view_mode gFileViewMode { get; set; } = file_view_mode.FvmSingleColumn;

    /// <summary>
    /// Wakes the thread that updates the database after changes seen in the file system.
    /// </summary>
    public static AutoResetEvent gAwakeThreadCategorizationTasks { get; } = new AutoResetEvent(false);

    /// <summary>
    /// Each entry is one move (old location, new location) done in the file system and not yet
    /// written to the database; the categorization thread drains the queue.
    /// </summary>
    public static Queue<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> gToplevelFilesOrDirsThatWereMovedInFileSystemButNotYetInDb { get; } = new Queue<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>();

    public static FSharpList<fileInDbFormat> gFilesThatWereDeletedInFileSystemAndNotYetDeletedFromDb { get; set; } = FSharpList<fileInDbFormat>.Empty;

    public static FSharpList<fileInDbFormat> gFilesToRemoveFromAutoTaggingHistoryAndPopupIfPresent { get; set; } = FSharpList<fileInDbFormat>.Empty;

    /// <summary>
    /// Records files deleted in the file system, to be removed from the database by the
    /// categorization thread, and removes their copies from the shared data folder.
    /// </summary>
    public static FSharpAsync<Unit> deleteFilesPart2UpdateDb(FSharpList<fileInDbFormat> filesDeletedInFileSystem)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
            AsyncPrimitives.MakeAsync<Unit>(new BindContinuation(critSec<Unit>(new RecordDeletedFiles(filesDeletedInFileSystem)), new DeleteFilesFromSharedFolders(filesDeletedInFileSystem)))));
    }

    /// <summary>
    /// Records files pasted (moved) into a folder, to be moved in the database by the
    /// categorization thread. A detached disk only means no pair is recorded.
    /// </summary>
    public static FSharpAsync<Unit> pasteFilesToDirPart2UpdateDb_noCrashIfDiskDetached(FSharpList<fileInDbFormat> filesSrc, fileInDbFormat dir_dest)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SyncFilesToDestination(filesSrc, dir_dest));
    }

    /// <summary>
    /// Records a file renamed in the file system, as a move to its new path, and wakes the
    /// categorization thread.
    /// </summary>
    public static void renamePart2UpdateDb(fileInDbFormat oldFile, string newPathFull)
    {
        fileInDbFormat newFile = new fileInDbFormat(newPathFull, oldFile.fiMachineName, oldFile.fiOrganization, oldFile.fiIsDir);
        new QueueMovedFilesForDbUpdate(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(new Tuple<fileInDbFormat, fileInDbFormat>(oldFile, newFile), FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty)).Invoke(null);
        gAwakeThreadCategorizationTasks.Set();
    }

    /// <summary>
    /// Where the shared data folder keeps the copy of a path: the path below the folder, without
    /// the drive colon or the leading backslashes of a network path.
    /// </summary>
    public static string pathOfCloneFolderForXml(string fiPath, string sharedFolder)
    {
        return Path.Combine(sharedFolder, fiPath.Replace(":", "").TrimStart('\\'));
    }

    public static void deleteDirAndContents(string path)
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }

    internal static FSharpAsync<Unit> logXmlDeleteError(string xmlPath, Exception x)
    {
        myLog.logPrint("cannot delete xml of the shared data folder: " + xmlPath + ": " + x.Message, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal static FSharpAsync<Unit> logCloneFolderDeleteError(string cloneFolder, Exception x)
    {
        myLog.logPrint("cannot delete folder of the shared data folder: " + cloneFolder + ": " + x.Message, null, false);
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Moves the files in the file system with the single-file operation moveOneFile, then records the
    /// moves for the database.
    /// </summary>
    internal sealed partial class MoveFilesOperation
    {
        public FSharpList<fileInDbFormat> filesSrc;
        public fileInDbFormat dir_dest;
        public FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<bool>> moveOneFile;

        internal MoveFilesOperation(FSharpList<fileInDbFormat> filesSrc, fileInDbFormat dir_dest, FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<bool>> moveOneFile)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.moveOneFile = moveOneFile;
        }
    }

    /// <summary>
    /// Runs moveOneFile on each (source, destination) pair and keeps the pairs it reports as moved.
    /// </summary>
    internal sealed class MoveFilesComputation : FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>>
    {
        public FSharpList<fileInDbFormat> filesSrc;
        public fileInDbFormat dir_dest;
        public FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<bool>> moveOneFile;

        internal MoveFilesComputation(FSharpList<fileInDbFormat> filesSrc, fileInDbFormat dir_dest, FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<bool>> moveOneFile)
        {
            this.filesSrc = filesSrc;
            this.dir_dest = dir_dest;
            this.moveOneFile = moveOneFile;
        }

        public override FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> Invoke(Unit unitVar)
        {
            FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> pairs = selsom(ListModule.Map(new DestinationPairMapper(dir_dest), filesSrc));
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpRef<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> moved = new FSharpRef<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty);
            FSharpAsync<Unit> each = builder.For(pairs, FSharpFunc<Tuple<fileInDbFormat, fileInDbFormat>, FSharpAsync<Unit>>.FromConverter(pair =>
                builder.Bind(moveOneFile.Invoke(pair), FSharpFunc<bool, FSharpAsync<Unit>>.FromConverter(ok =>
                {
                    if (ok)
                    {
                        moved.contents = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Cons(pair, moved.contents);
                    }
                    return builder.Zero();
                }))));
            return builder.Bind(each, FSharpFunc<Unit, FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>>>.FromConverter(u => builder.Return(ListModule.Reverse(moved.contents))));
        }
    }

    /// <summary>
    /// Queues the moved pairs for the database and wakes the categorization thread.
    /// </summary>
    internal sealed class MoveFilesContinuation : FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>>
    {
        internal static readonly MoveFilesContinuation Instance = new MoveFilesContinuation();

        public override FSharpAsync<Unit> Invoke(FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> moved)
        {
            if (moved.TailOrNull == null)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return AsyncPrimitives.MakeAsync<Unit>(new ContinueWithBinder(critSec<Unit>(new QueueMovedFilesForDbUpdate(moved)), SignalCategorizationWorker.Instance));
        }
    }

    internal sealed class MoveFilesActivation : AsyncBinding<Unit, FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> { internal MoveFilesActivation(FSharpAsync<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>> computation, FSharpFunc<FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>, FSharpAsync<Unit>> binder) : base(computation, binder) { } }

    /// <summary>
    /// The crash report: back on the dispatcher, the report is written to the core log and the
    /// crash window is shown.
    /// </summary>
    internal sealed partial class CrashReportWorkflow
    {
        public FSharpOption<Window> mainWindow;
        public string stringaCheIdentificaIlCrash;
        public string stackTrace;
        public string testoDaInviareVisibile;

        internal CrashReportWorkflow(FSharpOption<Window> mainWindow, string stringaCheIdentificaIlCrash, string stackTrace, string testoDaInviareVisibile)
        {
            this.mainWindow = mainWindow;
            this.stringaCheIdentificaIlCrash = stringaCheIdentificaIlCrash;
            this.stackTrace = stackTrace;
            this.testoDaInviareVisibile = testoDaInviareVisibile;
        }
    }

    internal sealed class SendCrashReportStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpOption<Window> mainWindow;
        public string stringaCheIdentificaIlCrash;
        public string stackTrace;
        public string testoDaInviareVisibile;

        internal SendCrashReportStep(FSharpOption<Window> mainWindow, string stringaCheIdentificaIlCrash, string stackTrace, string testoDaInviareVisibile)
        {
            this.mainWindow = mainWindow;
            this.stringaCheIdentificaIlCrash = stringaCheIdentificaIlCrash;
            this.stackTrace = stackTrace;
            this.testoDaInviareVisibile = testoDaInviareVisibile;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            myLog.logPrint("crash: " + testoDaInviareVisibile, null, false);
            wnd_crash w = new wnd_crash();
            w.txtCrash.Text = testoDaInviareVisibile;
            if (mainWindow != null && mainWindow.Value.IsLoaded)
            {
                w.Owner = mainWindow.Value;
            }
            return CrashWindowAsync(w, null);
        }
    }

    internal sealed class SendCrashReportBindStep : AsyncBinding<Unit, Unit> { internal SendCrashReportBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) : base(computation, binder) { } }

    internal sealed class CrashWindowClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public wnd_crash w;

        internal CrashWindowClosure(wnd_crash w)
        {
            this.w = w;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            w.ShowDialog();
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// An error the user did not see is reported at most once a day: it goes to the core log,
    /// and the time is remembered.
    /// </summary>
    internal sealed class SendSilentCrashClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string strCrashId;
        public string stackTrace;
        public bool? crashDialogWasShown;

        internal SendSilentCrashClosure(string strCrashId, string stackTrace, bool? crashDialogWasShown)
        {
            this.strCrashId = strCrashId;
            this.stackTrace = stackTrace;
            this.crashDialogWasShown = crashDialogWasShown;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpOption<DateTime> last = gLastTimeSentEmailNeverCrash;
            if (last == null || DateTime.Now - last.Value > TimeSpan.FromDays(1.0))
            {
                gLastTimeSentEmailNeverCrash = FSharpOption<DateTime>.Some(DateTime.Now);
                myLog.logPrint(preamboloCrashLogVisibile() + strCrashId + stackTrace + " (crash dialog shown: " + nullableIsTrue(crashDialogWasShown) + ")", null, false);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// How the typed text must match a name: McMultiAllContains splits the pattern on spaces and
    /// asks every word to be contained in the name.
    /// </summary>
    public sealed class matching_criterion
    {
        public static matching_criterion McMultiAllContains { get; } = new matching_criterion();
    }

    public static bool stringMatchesPattern(string s, string pat, matching_criterion mc)
    {
        foreach (string word in pat.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (!s.Contains(word))
            {
                return false;
            }
        }
        return true;
    }

    internal sealed class TabbleDescriptionHolder : FSharpFunc<phTabble, string>
    {
        internal static readonly TabbleDescriptionHolder Instance = new TabbleDescriptionHolder();

        public override string Invoke(phTabble tabble)
        {
            return DescribeTabble(tabble);
        }
    }

    internal sealed class NoActionClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly NoActionClosure Instance = new NoActionClosure();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// How the file panel lays its items out: the three grid views use the wrap panel, the single
    /// column (normal) view the stack panel.
    /// </summary>
    [Serializable]
    public sealed partial class file_view_mode : FsStructural<file_view_mode>
    {
        private file_view_mode(int tag) : base(tag)
        {
        }

        public static file_view_mode FvmGallery { get; } = new file_view_mode(0);
        public static file_view_mode FvmCompact { get; } = new file_view_mode(1);
        public static file_view_mode FvmSingleColumn { get; } = new file_view_mode(2);
        public static file_view_mode FvmVeryCompact { get; } = new file_view_mode(3);
        public bool IsFvmGallery => Tag == 0;
        public bool IsFvmCompact => Tag == 1;
        public bool IsFvmSingleColumn => Tag == 2;
        public bool IsFvmVeryCompact => Tag == 3;
    }

    /// <summary>
    /// The file_view_mode tags whose items show the name with the highlighted search terms, the
    /// date and the size in one text: the single-column view, and the list and labels-below views
    /// that the program no longer offers.
    /// </summary>
    public static class View_files_mode
    {
        public const int Normal = 2;
        public const int List = 4;
        public const int Bllw = 5;
    }

    /// <summary>
    /// How strongly a border flashes: Fmi_low (tag 1) to light grey, the other case to orange.
    /// </summary>
    public sealed class flash_max_intensity : FsStructural<flash_max_intensity>
    {
        private flash_max_intensity(int tag) : base(tag)
        {
        }

        public static flash_max_intensity Fmi_low { get; } = new flash_max_intensity(1);
    }

    /// <summary>
    /// The element that flashes: a rectangle (its Fill) or a border (its Background).
    /// </summary>
    public abstract class bordo_o_rett
    {
        public static bordo_o_rett NewBor_border(System.Windows.Controls.Border item) => new Bor_border(item);

        public sealed class Bor_rect : bordo_o_rett
        {
            internal readonly System.Windows.Shapes.Rectangle item;

            internal Bor_rect(System.Windows.Shapes.Rectangle item)
            {
                this.item = item;
            }
        }

        public sealed class Bor_border : bordo_o_rett
        {
            internal readonly System.Windows.Controls.Border item;

            internal Bor_border(System.Windows.Controls.Border item)
            {
                this.item = item;
            }
        }
    }

    internal sealed class KitInAtbPredicate : FSharpFunc<ucTabbleTree, bool>
    {
        public ucTabbleTree kit;

        internal KitInAtbPredicate(ucTabbleTree kit)
        {
            this.kit = kit;
        }

        public override bool Invoke(ucTabbleTree k)
        {
            return object.Equals(k, kit);
        }
    }

    /// <summary>
    /// True for an active tabble of any kind; a panel whose tabbles all pass shows the generic
    /// "no files" text.
    /// </summary>
    internal sealed class AllTabblesPredicate : FSharpFunc<activeTabbleAndData, bool>
    {
        internal static readonly AllTabblesPredicate Instance = new AllTabblesPredicate();

        public override bool Invoke(activeTabbleAndData at)
        {
            return at.atdAt.CurrentTab is phTabble.PhysicalSetCase && ((phTabble.PhysicalSetCase)at.atdAt.CurrentTab).Item.IsPtsIsTagged;
        }
    }

    // The Completed event of a timeline, as F# subscribes to it: an add and a remove closure and
    // the factory that turns an F# handler into an EventHandler, under the names that each
    // animation of Misc gives them.
    internal class BorderBlinkAdd : FSharpFunc<EventHandler, Unit>
    {
        public Timeline timeline;

        internal BorderBlinkAdd(Timeline timeline)
        {
            this.timeline = timeline;
        }

        public override Unit Invoke(EventHandler h)
        {
            timeline.Completed += h;
            return null;
        }
    }

    internal class BorderBlinkRemove : FSharpFunc<EventHandler, Unit>
    {
        public Timeline timeline;

        internal BorderBlinkRemove(Timeline timeline)
        {
            this.timeline = timeline;
        }

        public override Unit Invoke(EventHandler h)
        {
            timeline.Completed -= h;
            return null;
        }
    }

    internal class BorderBlinkEventFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal static readonly BorderBlinkEventFactory Instance = new BorderBlinkEventFactory();

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f)
        {
            return (sender, e) => f.Invoke(sender).Invoke(e);
        }
    }

    internal sealed class TabbleBlinkAdd : BorderBlinkAdd { internal TabbleBlinkAdd(Timeline t) : base(t) { } }
    internal sealed class TabbleBlinkRemove : BorderBlinkRemove { internal TabbleBlinkRemove(Timeline t) : base(t) { } }
    internal sealed class WheelScrollVerticalAdd : BorderBlinkAdd { internal WheelScrollVerticalAdd(Timeline t) : base(t) { } }
    internal sealed class WheelScrollVerticalRemove : BorderBlinkRemove { internal WheelScrollVerticalRemove(Timeline t) : base(t) { } }
    internal sealed class WheelScrollHorizontalAdd : BorderBlinkAdd { internal WheelScrollHorizontalAdd(Timeline t) : base(t) { } }
    internal sealed class WheelScrollHorizontalRemove : BorderBlinkRemove { internal WheelScrollHorizontalRemove(Timeline t) : base(t) { } }
    internal sealed class TabbleBlinkEventFactory : BorderBlinkEventFactory { }
    internal sealed class WheelScrollVerticalFactory : BorderBlinkEventFactory { }
    internal sealed class WheelScrollHorizontalFactory : BorderBlinkEventFactory { }

    /// <summary>
    /// When a flash ends its animation is removed, so the brush shows its own colour again (the
    /// highlight colour, when the flash left the element selected).
    /// </summary>
    internal class BorderBlinkHandler
    {
        public SolidColorBrush brush;

        internal BorderBlinkHandler(SolidColorBrush brush)
        {
            this.brush = brush;
        }

        public void Invoke(object sender, EventArgs e)
        {
            brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
        }
    }

    internal sealed class TabbleBlinkHandler : BorderBlinkHandler { internal TabbleBlinkHandler(SolidColorBrush brush) : base(brush) { } }

    /// <summary>
    /// When the smooth scroll ends, the animation is removed from the mediator and the scroll
    /// viewer is left at the target offset.
    /// </summary>
    internal class WheelScrollVerticalHandler
    {
        public System.Windows.Controls.ScrollViewer sv;
        public ScrollViewerOffsetMediator mediator;
        public double offset;
        private readonly bool horizontal;

        internal WheelScrollVerticalHandler(System.Windows.Controls.ScrollViewer sv, ScrollViewerOffsetMediator mediator, double offset, bool horizontal = false)
        {
            this.sv = sv;
            this.mediator = mediator;
            this.offset = offset;
            this.horizontal = horizontal;
        }

        public void Invoke(object sender, EventArgs e)
        {
            mediator.BeginAnimation(horizontal ? ScrollViewerOffsetMediator.HorizontalOffsetProperty : ScrollViewerOffsetMediator.VerticalOffsetProperty, null);
            if (horizontal)
            {
                sv.ScrollToHorizontalOffset(offset);
            }
            else
            {
                sv.ScrollToVerticalOffset(offset);
            }
        }
    }

    internal sealed class WheelScrollHorizontalHandler : WheelScrollVerticalHandler
    {
        internal WheelScrollHorizontalHandler(System.Windows.Controls.ScrollViewer sv, ScrollViewerOffsetMediator mediator, double newx) : base(sv, mediator, newx, true) { }
    }
}

/// <summary>
/// Settings and values of Misc that the settings file reads and writes.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// The folder of the program's settings file and of the values it saves.
    /// </summary>
    public static string g_config_dir { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), gIsConfid ? "confidential" : "tabbles4");

    public static string gFolderContainingMdfTabblesLocal { get; set; } = null;

    /// <summary>
    /// Some choice once the user has answered the popup that announces a new version.
    /// </summary>
    public static FSharpOption<bool> gDontWantToSeePopupNewVersionForOneMonth { get; set; } = null;

    public static FSharpOption<DateTime> gLastShownPopupNewVersion { get; set; } = null;

    public static bool gShowFilePaths { get; set; } = false;

    public static bool gShowTabblesBelowFiles { get; set; } = true;

    public static void create_tabble_dirs()
    {
        Directory.CreateDirectory(g_config_dir);
    }

    /// <summary>
    /// Writes the document to a temporary file first and then moves it over the old one, so an
    /// interrupted save does not leave a truncated settings file.
    /// </summary>
    public static void saveXml(System.Xml.Linq.XDocument doc, string path)
    {
        create_tabble_dirs();
        string tmp = path + ".tmp";
        doc.Save(tmp);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        File.Move(tmp, path);
    }

    /// <summary>
    /// The SQL Server credentials and connection string that the settings file holds.
    /// </summary>
    public sealed class connectionInfoFromConfig
    {
        public connectionInfoFromConfig(FSharpOption<string> cifUsername, FSharpOption<string> cifPassword, FSharpOption<string> cifConnectionStringToSqlDirect)
        {
            this.cifUsername = cifUsername;
            this.cifPassword = cifPassword;
            this.cifConnectionStringToSqlDirect = cifConnectionStringToSqlDirect;
        }

        public FSharpOption<string> cifUsername { get; }
        public FSharpOption<string> cifPassword { get; }
        public FSharpOption<string> cifConnectionStringToSqlDirect { get; }
    }
}

/// <summary>
/// Helpers of Misc shared by the activation and the database modules.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// The colour of a popup: normal, an error, or a one-click-tagging proposal.
    /// </summary>
    public sealed class popupColor : FsStructural<popupColor>
    {
        private popupColor(int tag) : base(tag)
        {
        }

        public static popupColor PopupColorNormal { get; } = new popupColor(0);
        public static popupColor PopupColorError { get; } = new popupColor(1);
        public static popupColor PopupColorOneClickTagging { get; } = new popupColor(2);
    }

    /// <summary>
    /// None for null, Some otherwise.
    /// </summary>
    public static FSharpOption<a> optionOfObj<a>(a x) where a : class
    {
        return x == null ? null : FSharpOption<a>.Some(x);
    }

    /// <summary>
    /// The stored procedures report through this code whether the user was allowed to do what
    /// was asked: null or 0 means yes, anything else raises an error.
    /// </summary>
    public static void failIfNoAuth(int? noAuth)
    {
        if (noAuth.HasValue && noAuth.Value != 0)
        {
            throw new UnauthorizedAccessException("the user is not authorized to do this (code " + noAuth.Value + ")");
        }
    }

    /// <summary>
    /// Ends the program, starting it again first when asked to restart. With exitProcess the
    /// process ends even when no WPF application runs it.
    /// </summary>
    public static void shutdown2(restartOrShutdown mode, bool exitProcess)
    {
        if (mode.IsRosRestart)
        {
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location);
        }
        if (System.Windows.Application.Current != null)
        {
            System.Windows.Application.Current.Shutdown();
        }
        else if (exitProcess)
        {
            Environment.Exit(0);
        }
    }
}

public static partial class Misc
{
    /// <summary>
    /// What the program keeps about a file extension, in Globals.g_data_of_extension.
    /// </summary>
    public sealed class extension_data
    {
    }

    /// <summary>
    /// What the program keeps about a program that opens files, in Globals.g_data_of_program.
    /// </summary>
    public sealed class program_data
    {
    }
}

public static partial class Misc
{
    /// <summary>
    /// A regular or a jumbo (very large) icon.
    /// </summary>
    public sealed class regularJumbo : FsStructural<regularJumbo>
    {
        private regularJumbo(int tag) : base(tag)
        {
        }

        public bool IsJumbo => Tag == 1;
    }

    /// <summary>
    /// The folder where the thumbnails of the files are kept.
    /// </summary>
    public static string getThumbnailFolder2()
    {
        return Path.Combine(g_config_dir, "thumbnails");
    }

    /// <summary>
    /// Paths whose changes the Explorer integration does not report: the program's own folder,
    /// the temporary folder and the recycle bin.
    /// </summary>
    public static bool pathMustBeIgnoredByExplorerIntegration(string path)
    {
        string p = path.ToLowerInvariant();
        return p.StartsWith(g_config_dir.ToLowerInvariant())
            || p.StartsWith(Path.GetTempPath().ToLowerInvariant())
            || p.Contains("\\$recycle.bin");
    }

    /// <summary>
    /// Shows the enlarge button of a file item while the mouse is over the item.
    /// </summary>
    public static void aggiorna_vis_enlarge(i_file_item ifi)
    {
        FSharpOption<System.Windows.Controls.Image> img = ifi.ifi_img_enlarge;
        FSharpOption<UIElement> over = ifi.ifi_elemento_mouseover_enlarge;
        if (img == null || over == null)
        {
            return;
        }
        img.Value.Visibility = over.Value.IsMouseOver ? Visibility.Visible : Visibility.Collapsed;
    }
}

public static partial class Misc
{
    public abstract partial class xmlReadSuccessFailure
    {
        internal xmlReadSuccessFailure()
        {
        }

        internal static readonly xmlReadSuccessFailure _unique_XFailureCorruptDb = new _XFailureCorruptDb();
        public static xmlReadSuccessFailure NewXSuccess(System.Xml.Linq.XElement item) => new XSuccess(item);
        public static xmlReadSuccessFailure NewXFailureNoAccessRights(Exception item) => new XFailureNoAccessRights(item);
        public static xmlReadSuccessFailure XFailureCorruptDb => _unique_XFailureCorruptDb;
    }
}
