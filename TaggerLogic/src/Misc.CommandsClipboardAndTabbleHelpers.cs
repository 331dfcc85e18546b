using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types, program-wide values and functions of Misc that the later modules use and no file held,
/// written from their callers.
/// </summary>
public static partial class Misc
{
    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    /// <summary>
    /// A program that a file can be opened with, as the registry names it: CommandLine is its command.
    /// </summary>
    public sealed class command
    {
        public command(string CommandLine)
        {
            this.CommandLine = CommandLine;
        }

        public string CommandLine { get; }
    }

    /// <summary>
    /// What a menu item of the file context menu does: the file panel it was opened in (FilePanel) and
    /// the command (Command).
    /// </summary>
    public sealed class command3
    {
        public command3(wnd_file_panel FilePanel, command2 Command)
        {
            this.FilePanel = FilePanel;
            this.Command = Command;
        }

        public wnd_file_panel FilePanel { get; }
        public command2 Command { get; }
    }

    public abstract partial class command2
    {
        public static partial class Tags
        {
            public const int C2_cmd_line = 0;
        }

        /// <summary>
        /// Case 0: run a program (Item1) on the files selected (Item2).
        /// </summary>
        [Serializable]
        public class C2_cmd_line : command2
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly Tuple<command, FSharpList<fileInDbFormat>> item;

            internal C2_cmd_line(Tuple<command, FSharpList<fileInDbFormat>> item) : base(0)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The tabbles that the user cut or copied (l) and whether they are to be moved or copied
    /// where they are pasted (cm).
    /// </summary>
    public static class clipboardTabbles
    {
        public static FSharpList<akAndParent> l = FSharpList<akAndParent>.Empty;
        public static copyOrMove cm = copyOrMove.ComCopy;

        public sealed class copyOrMove : FsStructural<copyOrMove>
        {
            private copyOrMove(int tag) : base(tag)
            {
            }

            public static copyOrMove ComCopy { get; } = new copyOrMove(0);
            public static copyOrMove ComMove { get; } = new copyOrMove(1);
        }
    }

    /// <summary>
    /// Tabbles created, to be added to the open file panels by the thread that updates them.
    /// </summary>
    public static FSharpList<phTabble> gAksToBuildInFilePanelsBecauseTheyWereCreated { get; set; } = FSharpList<phTabble>.Empty;

    /// <summary>
    /// The items whose tags the user copied last, to be pasted onto others.
    /// </summary>
    public static FSharpList<ctInDbFormat> gCtsOfWhichIHaveCopiedTags { get; set; } = FSharpList<ctInDbFormat>.Empty;

    /// <summary>
    /// Set while the program writes the search text of a file panel, so that the search options
    /// panel does not open.
    /// </summary>
    public static readonly FSharpRef<bool> gDisableSearchOptionsPanel = new FSharpRef<bool>(false);

    /// <summary>
    /// The id of the latest computation started to draw each file panel; an older one that is
    /// still running sees that it is no longer entitled to draw.
    /// </summary>
    public static Dictionary<wnd_file_panel, long> gThreadEntitledToDrawFilePanel { get; } = new Dictionary<wnd_file_panel, long>();

    /// <summary>
    /// The colour of the name of a folder on a disk that is not watched.
    /// </summary>
    public static readonly Color gColorUnwatchedDisks = Colors.Gray;

    /// <summary>
    /// How many items a page of a file panel shows.
    /// </summary>
    public static int gFilesPerPage() => 50;

    /// <summary>
    /// The name shown for a file (its file name), a web link or a generic item (their
    /// descriptions).
    /// </summary>
    public static string getNameOfLogicalTaggable(ctInDbFormat ct)
    {
        if (ct is ctInDbFormat.CtFile)
        {
            string path = ((ctInDbFormat.CtFile)ct).Item.fiPath;
            string name = Path.GetFileName(path.TrimEnd('\\'));
            return name == "" ? path : name;
        }
        if (ct is ctInDbFormat.CtUrl)
        {
            logicalUrl url = ((ctInDbFormat.CtUrl)ct).Item;
            return string.IsNullOrEmpty(url.luDesc) ? url.luUrl : url.luDesc;
        }
        return ((ctInDbFormat.CtGen)ct).Item.lgDesc;
    }

    /// <summary>
    /// The item with the name it is shown and sorted by.
    /// </summary>
    public static Tuple<ctInDbFormat, string> annotateCtWithName(ctInDbFormat ct)
    {
        return new Tuple<ctInDbFormat, string>(ct, getNameOfLogicalTaggable(ct));
    }

    /// <summary>
    /// Orders two tabbles by the names they are shown with, ignoring case.
    /// </summary>
    public static int atom_comparison_by_name(phTabble ak1, phTabble ak2)
    {
        return string.Compare(DescribeTabble(ak1), DescribeTabble(ak2), StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// The name of a tabble as a list shows it: a folder by its readable name or by the last part
    /// of its path, as whatName asks; any other tabble by the name in its data.
    /// </summary>
    public static string stringOfTabbleWithInitData2(whatNameForFolderTabble whatName, logicalTabbleWithInitData lti)
    {
        bool isFolder = lti.ltiLt is phTabble.PhysicalSetCase set && set.Item is physicalTabbleSet.PtsFolder;
        if (isFolder || string.IsNullOrEmpty(lti.ltiDat.uiuName))
        {
            return stringOfAkForTabble(whatName, lti.ltiLt);
        }
        return lti.ltiDat.uiuName;
    }

    /// <summary>
    /// The negated form of a tabble, as makePositive undoes it: a tag becomes "does not have the
    /// tag" for the user, an extension "extension is not", the web links "is not a web link", the
    /// tagged items "is not tagged". Any other tabble is returned unchanged.
    /// </summary>
    public static phTabble negaAk(phTabble ak, int uid)
    {
        phTabble.PhysicalSetCase set = ak as phTabble.PhysicalSetCase;
        if (set != null)
        {
            if (set.Item is physicalTabbleSet.PtsTag)
            {
                return phTabble.NewPtw(physicalTabbleWhere.NewPtwDoesNotHaveTag(((physicalTabbleSet.PtsTag)set.Item).Item, uid));
            }
            if (set.Item is physicalTabbleSet.PtsIsUrl)
            {
                return phTabble.NewPtw(physicalTabbleWhere.NewPtwIsNotAnUrl(((physicalTabbleSet.PtsIsUrl)set.Item).Item));
            }
            if (set.Item is physicalTabbleSet.PtsIsTagged)
            {
                return phTabble.NewPtw(physicalTabbleWhere.NewPtwIsNotTagged(((physicalTabbleSet.PtsIsTagged)set.Item).Item));
            }
            return ak;
        }
        phTabble.PhysicalWhereCase where = ak as phTabble.PhysicalWhereCase;
        if (where != null && where.Item is physicalTabbleWhere.PtwExtensionIs)
        {
            return phTabble.NewPtw(physicalTabbleWhere.NewPtwExtensionIsNot(((physicalTabbleWhere.PtwExtensionIs)where.Item).Item));
        }
        return ak;
    }

    /// <summary>
    /// Writes the long text of a tabble under its nucleus and gives the colour of that text: the
    /// colour of the unwatched disks for a folder on such a disk, the label's own otherwise.
    /// </summary>
    public static Color idi_init_text(TabbleControl tc, what_canvas_to_put_tabble_into wctpti, string text_long, bool isUnwatchedDisk)
    {
        TextBlock lbl = tc.tcLblText;
        lbl.Text = text_long;
        SolidColorBrush current = lbl.Foreground as SolidColorBrush;
        Color color = isUnwatchedDisk ? gColorUnwatchedDisks : current != null ? current.Color : Colors.Black;
        if (isUnwatchedDisk)
        {
            lbl.Foreground = new SolidColorBrush(color);
        }
        return color;
    }

    /// <summary>
    /// Opens every node directly under the node.
    /// </summary>
    public static void fpTreeExpandChildrenOfTvi(TreeViewItem tvi)
    {
        foreach (object item in tvi.Items)
        {
            TreeViewItem child = item as TreeViewItem ?? tvi.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (child != null)
            {
                child.IsExpanded = true;
            }
        }
    }

    /// <summary>
    /// Whether the path is the root of a disk or of a network share, such as "C:\".
    /// </summary>
    public static FSharpAsync<bool> isARootDirectory(string path)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<bool>>.FromConverter(u =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Return(new DirectoryInfo(path).Parent == null)));
    }

    /// <summary>
    /// The value under the key; an absent key fails with the debug id.
    /// </summary>
    public static V itemDicDebug<K, V>(IDictionary<K, V> d, K k, string debugId)
    {
        V v;
        return d.TryGetValue(k, out v) ? v : fail2<V>("key not found in dictionary: " + debugId);
    }

    /// <summary>
    /// The value under the key; an absent key fails with the text that describes it.
    /// </summary>
    public static V itemDicWithDebugInfo<K, V>(IDictionary<K, V> d, K k, FSharpFunc<K, string> describe)
    {
        V v;
        return d.TryGetValue(k, out v) ? v : fail2<V>("key not found in dictionary: " + describe.Invoke(k));
    }

    /// <summary>
    /// Puts the data on the clipboard, trying again while another program holds it; false when
    /// it stayed busy.
    /// </summary>
    public static FSharpAsync<bool> setClipboardWithRetry(DataObject data)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<bool>>.FromConverter(u =>
        {
            // Ten tries, 100 ms apart.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    Clipboard.SetDataObject(data, true);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(true);
                }
                catch (ExternalException e)
                {
                    if (attempt == 10)
                    {
                        myLog.logPrint("cannot set the clipboard: " + stringOfException(e), null, false);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(false);
                    }
                    Thread.Sleep(100);
                }
            }
        }));
    }

    /// <summary>
    /// Puts the text on the clipboard, as setClipboardWithRetry does.
    /// </summary>
    public static FSharpAsync<bool> setClipboardTextWithRetryText(string text)
    {
        DataObject data = new DataObject();
        data.SetText(text);
        return setClipboardWithRetry(data);
    }

    public static string stringOfWhyIsTheCtBeingUpdated(whyIsTheCtBeingUpdated why) => why.ToString();

    public static string stringOfCtuForDebug(ctUnknown ctu) => ctu.ToString();

    /// <summary>
    /// Moves the copy that the shared data folder keeps of a path (its xml, and for a folder its
    /// clone folder) to the new path. Without a shared data folder there is nothing to move; a
    /// move that fails is logged.
    /// </summary>
    public static void moveXmlAndPossiblyCloneFolder(string oldPath, string newPath, bool isDir)
    {
        FSharpOption<string> shared = getUid().udSharedDataFolder;
        if (shared == null)
        {
            return;
        }
        string oldClone = pathOfCloneFolderForXml(oldPath, shared.Value);
        string newClone = pathOfCloneFolderForXml(newPath, shared.Value);
        try
        {
            if (File.Exists(oldClone + ".xml"))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(newClone));
                File.Move(oldClone + ".xml", newClone + ".xml");
            }
            if (isDir && Directory.Exists(oldClone))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(newClone));
                Directory.Move(oldClone, newClone);
            }
        }
        catch (Exception e)
        {
            myLog.logPrint("cannot move the xml of the shared data folder: " + oldClone + " -> " + newClone + ": " + e.Message, null, false);
        }
    }

    /// <summary>
    /// The title of the web page at the address, or None when the page cannot be read or has no
    /// title. It blocks while the page downloads, so it must run on a background thread.
    /// </summary>
    public static FSharpAsync<FSharpOption<string>> titleOfUrl_mustExecInThread(string url)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>.FromConverter(u =>
        {
            FSharpOption<string> title = null;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    string html = client.DownloadString(url);
                    Match m = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    string text = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : "";
                    title = text == "" ? null : FSharpOption<string>.Some(text);
                }
            }
            catch (Exception e)
            {
                myLog.logPrint("cannot read the title of " + url + ": " + e.Message, null, false);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(title);
        }));
    }
}
