using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types and program-wide values of Misc that the modules after the database use.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// A segment between two points.
    /// </summary>
    public sealed class Edge
    {
        public Point P1 { get; }
        public Point P2 { get; }

        public Edge(Point p1, Point p2)
        {
            P1 = p1;
            P2 = p2;
        }
    }

    /// <summary>
    /// A rectangle given by its left, top, bottom and right coordinates.
    /// </summary>
    public sealed class Rect2
    {
        public double Left { get; }
        public double Top { get; }
        public double Bottom { get; }
        public double Right { get; }

        public Rect2(double left, double top, double bottom, double right)
        {
            Left = left;
            Top = top;
            Bottom = bottom;
            Right = right;
        }
    }

    /// <summary>
    /// The origin.
    /// </summary>
    public static readonly Point p00 = new Point(0.0, 0.0);

    /// <summary>
    /// Whether two segments cross (touching counts).
    /// </summary>
    public static bool edges_crossing(Edge e1, Edge e2)
    {
        double d1 = cross(e2.P1, e2.P2, e1.P1);
        double d2 = cross(e2.P1, e2.P2, e1.P2);
        double d3 = cross(e1.P1, e1.P2, e2.P1);
        double d4 = cross(e1.P1, e1.P2, e2.P2);
        if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
        {
            return true;
        }
        return (d1 == 0 && onSegment(e2.P1, e2.P2, e1.P1)) || (d2 == 0 && onSegment(e2.P1, e2.P2, e1.P2))
            || (d3 == 0 && onSegment(e1.P1, e1.P2, e2.P1)) || (d4 == 0 && onSegment(e1.P1, e1.P2, e2.P2));
    }

    private static double cross(Point a, Point b, Point c)
    {
        return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
    }

    private static bool onSegment(Point a, Point b, Point c)
    {
        return Math.Min(a.X, b.X) <= c.X && c.X <= Math.Max(a.X, b.X) && Math.Min(a.Y, b.Y) <= c.Y && c.Y <= Math.Max(a.Y, b.Y);
    }

    /// <summary>
    /// Whether the popup of the rules applied to a file shows only the tags that were added.
    /// </summary>
    public sealed class onlyShowAddedTags : FsStructural<onlyShowAddedTags>
    {
        private onlyShowAddedTags(int tag) : base(tag)
        {
        }

        public static onlyShowAddedTags OnlyShowAddedTagsYes { get; } = new onlyShowAddedTags(0);
        public static onlyShowAddedTags OnlyShowAddedTagsNo { get; } = new onlyShowAddedTags(1);
    }

    /// <summary>
    /// A user read from Active Directory: the account name, and the e-mail address if any.
    /// </summary>
    public sealed class activeDirUser
    {
        public string accountName { get; }
        public FSharpOption<string> emailAddress { get; }

        public activeDirUser(string accountName, FSharpOption<string> emailAddress)
        {
            this.accountName = accountName;
            this.emailAddress = emailAddress;
        }
    }

    /// <summary>
    /// How adding one user read from Active Directory ended.
    /// </summary>
    public abstract class importUserResult : FsStructural<importUserResult>
    {
        internal importUserResult(int tag) : base(tag)
        {
        }

        public static importUserResult NewIurUserNameAlreadyExists(string item) => new IurUserNameAlreadyExists(item);
        public static importUserResult NewIurEmailAlreadyExists(string item) => new IurEmailAlreadyExists(item);
        public static importUserResult IurYouAreNotSupervisorOfYourOrganization { get; } = new _IurYouAreNotSupervisorOfYourOrganization();
        public static importUserResult NewIurOk(string item) => new IurOk(item);

        public sealed class IurUserNameAlreadyExists : importUserResult
        {
            internal readonly string item;

            internal IurUserNameAlreadyExists(string item) : base(0)
            {
                this.item = item;
            }
        }

        public sealed class IurEmailAlreadyExists : importUserResult
        {
            internal readonly string item;

            internal IurEmailAlreadyExists(string item) : base(1)
            {
                this.item = item;
            }
        }

        internal sealed class _IurYouAreNotSupervisorOfYourOrganization : importUserResult
        {
            internal _IurYouAreNotSupervisorOfYourOrganization() : base(2)
            {
            }
        }

        public sealed class IurOk : importUserResult
        {
            internal readonly string item;

            internal IurOk(string item) : base(3)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The tabbles the properties dialog changes: all of them, or the ones given.
    /// </summary>
    public abstract class tabblesToAlter
    {
        public static tabblesToAlter TalAllTabbles { get; } = new _TalAllTabbles();
        public static tabblesToAlter NewTalTheseTabbles(theseTabbles item) => new TalTheseTabbles(item);

        internal sealed class _TalAllTabbles : tabblesToAlter
        {
        }

        public sealed class TalTheseTabbles : tabblesToAlter
        {
            internal readonly theseTabbles item;

            internal TalTheseTabbles(theseTabbles item)
            {
                this.item = item;
            }

            public theseTabbles Item => item;
        }
    }

    /// <summary>
    /// The tabbles given to the properties dialog: the tabbles picked (Tabbles), those of them that
    /// are not negated (NotNegated), and whether the dialog opens on its sharing tab (OpenOnSharingTab, set when a
    /// single ordinary tag is edited).
    /// </summary>
    public sealed class theseTabbles
    {
        public FSharpList<AkaEntry> Tabbles { get; }
        public FSharpList<AkaEntry> NotNegated { get; }
        public bool OpenOnSharingTab { get; }

        public theseTabbles(FSharpList<AkaEntry> Tabbles, FSharpList<AkaEntry> NotNegated, bool OpenOnSharingTab)
        {
            this.Tabbles = Tabbles;
            this.NotNegated = NotNegated;
            this.OpenOnSharingTab = OpenOnSharingTab;
        }
    }

    /// <summary>
    /// What kind of tabbles a context menu is opened on.
    /// </summary>
    public abstract class tabble_menu_kind
    {
        public static tabble_menu_kind Tkm_selected_tabbles { get; } = new _Tkm_selected_tabbles();
        public static tabble_menu_kind NewTkm_quick_dialog(QuickDialogContext item) => new Tkm_quick_dialog(item);
        public static tabble_menu_kind NewTkm_clickedTabbleInTree(Tuple<FSharpOption<phTag>, System.Windows.Controls.TreeViewItem> item) => new Tkm_clickedTabbleInTree(item);
        public bool IsTkm_selected_tabbles => this is _Tkm_selected_tabbles;
        public bool IsTkm_quick_dialog => this is Tkm_quick_dialog;

        internal sealed class _Tkm_selected_tabbles : tabble_menu_kind
        {
        }

        public sealed class Tkm_quick_dialog : tabble_menu_kind
        {
            internal readonly QuickDialogContext item;

            internal Tkm_quick_dialog(QuickDialogContext item)
            {
                this.item = item;
            }
        }

        internal sealed class _Tkm_selected_sytador : tabble_menu_kind
        {
        }

        /// <summary>
        /// A tabble clicked in a tree: the tag that owns it, if any, and its node.
        /// </summary>
        public sealed class Tkm_clickedTabbleInTree : tabble_menu_kind
        {
            internal readonly Tuple<FSharpOption<phTag>, System.Windows.Controls.TreeViewItem> item;

            internal Tkm_clickedTabbleInTree(Tuple<FSharpOption<phTag>, System.Windows.Controls.TreeViewItem> item)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// A quick dialog a context menu is opened from: the file panel it works for, if any, the
    /// dialog, and its tabbles.
    /// </summary>
    public sealed class QuickDialogContext
    {
        public FSharpOption<wnd_file_panel> FilePanel { get; }
        public Window Dialog { get; }
        public FSharpList<logicalTabbleWithInitData> Tabbles { get; }

        public QuickDialogContext(FSharpOption<wnd_file_panel> filePanel, Window dialog, FSharpList<logicalTabbleWithInitData> tabbles)
        {
            FilePanel = filePanel;
            Dialog = dialog;
            Tabbles = tabbles;
        }
    }

    /// <summary>
    /// What the general purpose quick dialog picks tabbles for.
    /// </summary>
    public sealed class uiChooseTabblesGeneralPurposeWindowType : FsStructural<uiChooseTabblesGeneralPurposeWindowType>
    {
        private uiChooseTabblesGeneralPurposeWindowType(int tag) : base(tag)
        {
        }

        public static uiChooseTabblesGeneralPurposeWindowType GpwCreateTabblesForSubUsers { get; } = new uiChooseTabblesGeneralPurposeWindowType(0);
        public static uiChooseTabblesGeneralPurposeWindowType GpwPickTabblesForRule { get; } = new uiChooseTabblesGeneralPurposeWindowType(1);
    }

    /// <summary>
    /// What is being typed in the quick dialog that is open.
    /// </summary>
    public static class QuickDialogSettings
    {
        public static FSharpOption<che_cosa_sto_digitando_da_tastiera> gCcs = null;
    }

    /// <summary>
    /// The kinds of document whose tags are read from the file.
    /// </summary>
    public sealed class docType
    {
        public static docType DtDocx { get; } = new docType();
        public static docType DtDocOle { get; } = new docType();
    }

    /// <summary>
    /// A document whose tags are to be read from the file.
    /// </summary>
    public sealed class taskScanMetadataInDocument
    {
        public docType DocType { get; }
        public string FullPath { get; }

        public taskScanMetadataInDocument(docType docType, string fullPath)
        {
            DocType = docType;
            FullPath = fullPath;
        }
    }

    /// <summary>
    /// A web link whose name changed, to be shown again in the file panels.
    /// </summary>
    public sealed class urlRenameData
    {
        public logicalUrl urdUrl { get; }

        public urlRenameData(logicalUrl urdUrl)
        {
            this.urdUrl = urdUrl;
        }
    }

    /// <summary>
    /// A generic item (a mail, a contact) whose name changed, to be shown again in the panels.
    /// </summary>
    public sealed class genRenameData
    {
        public logicalGeneric grdGen { get; }

        public genRenameData(logicalGeneric grdGen)
        {
            this.grdGen = grdGen;
        }
    }

    /// <summary>
    /// Set to stop the task that is running.
    /// </summary>
    public static bool gCancelCurrentTask { get; set; } = false;

    /// <summary>
    /// Tags whose place in the suggested area is to be recomputed.
    /// </summary>
    public static FSharpList<phTag> gAksToUpdateInSuggestedArea__SLOW__causesSuggestedRecalc { get; set; } = FSharpList<phTag>.Empty;

    /// <summary>
    /// The tasks on folders waiting to be run, first in first out.
    /// </summary>
    public static FSharpList<task> gFolderCategorizationTasks { get; set; } = FSharpList<task>.Empty;

    /// <summary>
    /// Documents whose tags are to be read from the file.
    /// </summary>
    public static ConcurrentBag<taskScanMetadataInDocument> gPdfFilesToScanForTagsFullPaths { get; } = new ConcurrentBag<taskScanMetadataInDocument>();

    /// <summary>
    /// Files to show again in the file panels: renamed (old, new), moved by the user (old, new),
    /// created; and items deleted from disk to take away from the panels.
    /// </summary>
    public static FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> gFilesToUpdateInFpanelsBecauseRenamed { get; set; } = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty;
    public static FSharpList<Tuple<fileInDbFormat, fileInDbFormat>> gFilesToUpdateInFpanelsBecauseMovedManually { get; set; } = FSharpList<Tuple<fileInDbFormat, fileInDbFormat>>.Empty;
    public static FSharpList<fileInDbFormat> gFilesToUpdateInFpanelsBecauseCreatedByUserOrProgram { get; set; } = FSharpList<fileInDbFormat>.Empty;
    public static FSharpList<ctInDbFormat> gCtsToDeleteFromFpanelsBecauseDeletedManually { get; set; } = FSharpList<ctInDbFormat>.Empty;
    public static FSharpList<urlRenameData> gUrlsToUpdateInFpanelsBecauseRenamed { get; set; } = FSharpList<urlRenameData>.Empty;
    public static FSharpList<genRenameData> gGensToUpdateInFpanelsBecauseRenamed { get; set; } = FSharpList<genRenameData>.Empty;

    /// <summary>
    /// Files renamed from within the program, for which the file system watcher shows no popup of
    /// the rules.
    /// </summary>
    public static FSharpList<fileInDbFormat> gFilesRenamedInTabblesToIgnoreInOneClickTaggingPopups { get; set; } = FSharpList<fileInDbFormat>.Empty;

    /// <summary>
    /// Files to apply the rules to: the file, whether it was renamed in the program, and when.
    /// </summary>
    public static FSharpList<Tuple<fileInDbFormat, bool, DateTime>> gFilesToApplyRulesTo { get; set; } = FSharpList<Tuple<fileInDbFormat, bool, DateTime>>.Empty;

    /// <summary>
    /// Wakes the thread that handles the events of the file system watchers.
    /// </summary>
    public static AutoResetEvent gAwakeThreadCheProcessaEventiFileSystemWatcher { get; } = new AutoResetEvent(false);

    /// <summary>
    /// What the items of the file panels show besides their name, and whether folders come first.
    /// </summary>
    public static bool gShowFileSize { get; set; } = true;
    public static bool gShowFileDate { get; set; } = true;
    public static bool gFoldersBeforeFiles { get; set; } = true;

    /// <summary>
    /// The window that lists the tasks running, created and wired on first use (on the UI thread).
    /// </summary>
    public static wndTasks gWndTasks => gWndTasksCreated ?? (gWndTasksCreated = Tabbles_logic.initWndTasks(new wndTasks()));
    private static wndTasks gWndTasksCreated;

    /// <summary>
    /// The line that describes a task in the window of the tasks.
    /// </summary>
    public static string stringOfTask(task ta)
    {
        if (ta is task.TaTagOrUntagThisFolderWithTheseLabelsRecursively)
        {
            taskTagFolder t = ((task.TaTagOrUntagThisFolderWithTheseLabelsRecursively)ta).Item;
            return sd(Resource1.untag) + " / " + t.taFolder.fiPath + ": " + ListUtils.aggregateStringList(", ", ListModule.Map(FSharpFunc<phTag, string>.FromConverter(l => l.pgName), t.taLabels));
        }
        if (ta is task.TaApplyAllRulesToThisFolder)
        {
            return ((task.TaApplyAllRulesToThisFolder)ta).Item.trPath;
        }
        if (ta is task.TaMoveFolderAndChildren)
        {
            taskMoveFolderAndChildren2 t = ((task.TaMoveFolderAndChildren)ta).Item;
            return t.tmcRootFolderOld + " -> " + t.tmcRootFolderNew;
        }
        return ta.GetType().Name;
    }

    /// <summary>
    /// Whether a path is at least a drive letter, a colon and something more, as "C:\x".
    /// </summary>
    public static bool pathHasLengthMoreThan3AndColonAsSecond(string path)
    {
        return path != null && path.Length > 3 && path[1] == ':';
    }

    /// <summary>
    /// Where a tabble of a canvas comes from. A tabble picked on a canvas carries no remembered point,
    /// so it counts as coming from the ground floor without one (as htwaOfAka gives for AkpOther).
    /// </summary>
    public static TabOrigin htwa_of_wctpti(what_canvas_to_put_tabble_into wctpti, ISelectableTabble ist, FSharpOption<wnd_file_panel> fp)
    {
        return TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none);
    }

    /// <summary>
    /// Whether tabble descends from the head of one of the paths, following the children of each
    /// tabble in childrenOf, without asking the database.
    /// </summary>
    public static bool tabbleIsAncestorOfTabbleNoDbAccess(FSharpList<FSharpList<phTabble>> paths, phTabble tabble, Dictionary<phTabble, HashSet<phTabble>> childrenOf)
    {
        HashSet<phTabble> seen = new HashSet<phTabble>();
        Queue<phTabble> frontier = new Queue<phTabble>();
        foreach (FSharpList<phTabble> path in paths)
        {
            if (!path.IsEmpty)
            {
                frontier.Enqueue(path.Head);
            }
        }
        while (frontier.Count > 0)
        {
            phTabble a = frontier.Dequeue();
            HashSet<phTabble> children;
            if (!seen.Add(a) || !childrenOf.TryGetValue(a, out children))
            {
                continue;
            }
            foreach (phTabble c in children)
            {
                if (c.Equals(tabble, LanguagePrimitives.GenericEqualityComparer))
                {
                    return true;
                }
                frontier.Enqueue(c);
            }
        }
        return false;
    }

    /// <summary>
    /// The value for a key of a dictionary, or the default.
    /// </summary>
    public static V itemDefaultMap<K, V>(IDictionary<K, V> d, K key, V defaultValue)
    {
        V v;
        return d.TryGetValue(key, out v) ? v : defaultValue;
    }

    /// <summary>
    /// Runs f; a crash is reported and the program stays alive, and Failure says it happened.
    /// </summary>
    public static FSharpAsync<successOrFailure> ifCrashSendCrashReportAndStayAlive(string crashId, FSharpFunc<Unit, FSharpAsync<Unit>> f)
    {
        FSharpAsyncBuilder async = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return async.TryWith(async.Delay(new CrashIgnoringAsync(f)), FSharpFunc<Exception, FSharpAsync<successOrFailure>>.FromConverter(ex =>
            async.Bind(showCrashDialog(ex, null, crashId), FSharpFunc<Unit, FSharpAsync<successOrFailure>>.FromConverter(_ =>
                async.Return(successOrFailure.NewFailure(ex))))));
    }

    private static long lastUniqueId = 0;

    /// <summary>
    /// A number never given before in this run of the program.
    /// </summary>
    public static FSharpAsync<long> getNextUniqueId()
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Interlocked.Increment(ref lastUniqueId));
    }

    /// <summary>
    /// The folders of the user's local database and of its backup, which the file system watcher
    /// leaves alone.
    /// </summary>
    public static string g_db_dir_user_mainCopy => System.IO.Path.Combine(g_config_dir, "db");
    public static string g_db_dir_user_backup => System.IO.Path.Combine(g_config_dir, "db_backup");

    /// <summary>
    /// Every tabble the user sees with its parents and children, as last read; None until the
    /// first read.
    /// </summary>
    public static FSharpOption<suggestedTabblesComputationResult> gAllTabblesWithTheirParentChildRels { get; set; } = null;
}
