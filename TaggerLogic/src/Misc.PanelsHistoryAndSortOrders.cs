using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Tabbles_decl;

/// <summary>
/// Types, program-wide values and functions of Misc that only the main modules use and no file
/// held, written from their callers.
/// </summary>
public static partial class Misc
{
    /// <summary>
    /// Where a file item goes in the panel: at the end, at a given index, or at the place its
    /// sort order gives (computed in the background).
    /// </summary>
    public abstract class whereToInsertFile
    {
        public static whereToInsertFile WtaAppend { get; } = new _WtaAppend();
        public static whereToInsertFile WtaCalc { get; } = new _WtaCalc();

        internal sealed class _WtaAppend : whereToInsertFile
        {
        }

        public sealed class WtaPos : whereToInsertFile
        {
            internal readonly int item;

            internal WtaPos(int item)
            {
                this.item = item;
            }
        }

        internal sealed class _WtaCalc : whereToInsertFile
        {
        }
    }

    /// <summary>
    /// Whether the tree of all tabbles and their parent/child relations is read again from the
    /// database (slow) before the desktop and the file panels are updated.
    /// </summary>
    public sealed class aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni : FsStructural<aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni>
    {
        private aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni(int tag) : base(tag)
        {
        }

        public static aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni SLOW_AccedeAlDb_AggiornaPrimaAlberoDeiTabblesERelazioni { get; } = new aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni(0);
        public static aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni NonAggiornareLAlberoDeiTabbleELoroRelazioni { get; } = new aggiornaLAlberoGlobaleDeiTabbleEDelleRelazioni(1);
    }

    /// <summary>
    /// A location (a formula) the user visited, and when.
    /// </summary>
    public sealed class historyData
    {
        public historyData(formulaWithData formula, DateTime lastVisit)
        {
            this.Formula = formula;
            this.LastVisit = lastVisit;
        }

        public formulaWithData Formula { get; }
        public DateTime LastVisit { get; }
    }

    /// <summary>
    /// Raised when the disk that held a file was detached while the file was being read.
    /// </summary>
    public sealed class DiskDetached : Exception
    {
        public DiskDetached(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The origin of an element, translated into the coordinates of a panel to find where the
    /// element stands there.
    /// </summary>
    public static readonly Point StoredPoint = new Point(0.0, 0.0);

    public static readonly string nl = Environment.NewLine;

    /// <summary>
    /// The file panels open, most recent first.
    /// </summary>
    public static FSharpList<wnd_file_panel> g_fps { get; set; } = FSharpList<wnd_file_panel>.Empty;

    /// <summary>
    /// The id of the latest computation started to fill the quick dialog; an older one that is
    /// still running sees that it is no longer entitled to draw.
    /// </summary>
    public static FSharpOption<long> gThreadEntitledToDrawQuick { get; set; } = null;

    /// <summary>
    /// True while the program itself writes the filter text of the quick dialog, so that its
    /// change handler does not start a search.
    /// </summary>
    public static bool g_disattiva_handler_txt_filter_quick { get; set; } = false;

    /// <summary>
    /// The locations visited, by formula; read and written under critSec.
    /// </summary>
    public static Dictionary<formula_key, historyData> gVisitedLocationsHistory { get; } = new Dictionary<formula_key, historyData>();

    /// <summary>
    /// Records now as the last visit of the formula.
    /// </summary>
    public static FSharpAsync<Unit> updateVisitedLocationsHistory(formulaWithData fkd)
    {
        return critSec(FSharpFunc<Unit, Unit>.FromConverter(u =>
        {
            gVisitedLocationsHistory[formulaOfFormulaWithData(fkd)] = new historyData(fkd, DateTime.Now);
            return null;
        }));
    }

    /// <summary>
    /// The text of a formula in a menu: its tabbles' names joined with " + ".
    /// </summary>
    public static string string_of_formula_for_menu(formula_key fk, userData uid) => DescribeFormulaKey(fk);

    private static bool isFolder(ctInDbFormat ct) => ct is ctInDbFormat.CtFile && ((ctInDbFormat.CtFile)ct).Item.fiIsDir;

    /// <summary>
    /// Folders before files when the user chose so; 0 otherwise.
    /// </summary>
    private static int foldersFirst(ctInDbFormat ct1, ctInDbFormat ct2)
    {
        if (!gFoldersBeforeFiles)
        {
            return 0;
        }
        return isFolder(ct2).CompareTo(isFolder(ct1));
    }

    private static int compareNames(string name1, string name2) => string.Compare(name1, name2, StringComparison.CurrentCultureIgnoreCase);

    public static int ct_comparison_alphabetic(ctInDbFormat ct1, string name1, ctInDbFormat ct2, string name2)
    {
        int c = foldersFirst(ct1, ct2);
        return c != 0 ? c : compareNames(name1, name2);
    }

    public static int ct_comparison_alphabetic_descending(ctInDbFormat ct1, string name1, ctInDbFormat ct2, string name2)
    {
        int c = foldersFirst(ct1, ct2);
        return c != 0 ? c : compareNames(name2, name1);
    }

    /// <summary>
    /// Most recently modified first; items without a date last; ties by name.
    /// </summary>
    public static int ct_comparison_modification_date(ctInDbFormat ct1, FSharpOption<DateTime> d1, string name1, ctInDbFormat ct2, FSharpOption<DateTime> d2, string name2)
    {
        int c = foldersFirst(ct1, ct2);
        if (c != 0)
        {
            return c;
        }
        if (d1 != null && d2 != null)
        {
            c = d2.Value.CompareTo(d1.Value);
        }
        else if (d1 != null || d2 != null)
        {
            c = d1 != null ? -1 : 1;
        }
        return c != 0 ? c : compareNames(name1, name2);
    }

    /// <summary>
    /// Largest first; ties by name.
    /// </summary>
    public static int ct_comparison_size<T>(ctInDbFormat ct1, T size1, string name1, ctInDbFormat ct2, T size2, string name2)
    {
        int c = foldersFirst(ct1, ct2);
        if (c != 0)
        {
            return c;
        }
        c = LanguagePrimitives.HashCompare.GenericComparisonIntrinsic(size2, size1);
        return c != 0 ? c : compareNames(name1, name2);
    }

    /// <summary>
    /// The folders from the root down to the path: "C:\a\b" gives ["C:\"; "C:\a"; "C:\a\b"].
    /// </summary>
    public static FSharpList<string> getPathsToPath2(string path, FSharpList<string> acc)
    {
        FSharpList<string> acc2 = FSharpList<string>.Cons(path, acc);
        string parent = Path.GetDirectoryName(path);
        return string.IsNullOrEmpty(parent) ? acc2 : getPathsToPath2(parent, acc2);
    }

    /// <summary>
    /// Where a tabble that the user picked from a list comes from: the point in the file panel
    /// or in the main window where it stood, if any.
    /// </summary>
    public static TabOrigin htwaOfAka(AkaEntry aka, FSharpOption<wnd_file_panel> mfp)
    {
        ListItemOrigin pos = aka.akaPos;
        if (pos is ListItemOrigin.AkpFilePanel && mfp != null)
        {
            return TabOrigin.NewHtwa_from_file_panel(htwagf.NewHtwagf_some(new Tuple<phTabble, Point>(aka.Tabble, ((ListItemOrigin.AkpFilePanel)pos).item)));
        }
        if (pos is ListItemOrigin.AkpMainWindow)
        {
            return TabOrigin.NewHtwa_from_ground_floor(htwagf.NewHtwagf_some(new Tuple<phTabble, Point>(aka.Tabble, ((ListItemOrigin.AkpMainWindow)pos).item)));
        }
        return TabOrigin.NewHtwa_from_ground_floor(htwagf.Htwagf_none);
    }

    /// <summary>
    /// Two tabbles are the same one, a folder shortcut counting as the same whatever its name.
    /// </summary>
    public static bool tabbleEqualIgnoringFolderName(phTabble ak1, phTabble ak2)
    {
        logicalFolderShortcut f1 = folderOf(ak1);
        logicalFolderShortcut f2 = folderOf(ak2);
        if (f1 != null && f2 != null)
        {
            return string.Equals(f1.lfPath, f2.lfPath, StringComparison.OrdinalIgnoreCase) && string.Equals(f1.lfMachineName, f2.lfMachineName);
        }
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ak1, ak2);
    }

    /// <summary>
    /// Whether the tabble is the folder tabble of a folder directly inside the folder of
    /// <paramref name="parent"/>, on the same machine (paths compared without case and without
    /// a trailing separator).
    /// </summary>
    public static bool folderTabbleIsParentOfTabble(logicalFolderShortcut parent, phTabble tabble)
    {
        logicalFolderShortcut child = folderOf(tabble);
        if (child == null || !string.Equals(parent.lfMachineName, child.lfMachineName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        string childPath = child.lfPath.TrimEnd('\\', '/');
        string parentPath = parent.lfPath.TrimEnd('\\', '/');
        // The folder that holds the child: its path up to the last separator, whichever of the
        // two separators the path uses.
        int cut = childPath.LastIndexOfAny(new[] { '\\', '/' });
        if (cut <= 0)
        {
            return false;
        }
        string dirOfChild = childPath.Substring(0, cut).TrimEnd('\\', '/');
        return string.Equals(dirOfChild, parentPath, StringComparison.OrdinalIgnoreCase);
    }

    private static logicalFolderShortcut folderOf(phTabble ak)
    {
        phTabble.PhysicalSetCase pts = ak as phTabble.PhysicalSetCase;
        return pts != null && pts.Item is physicalTabbleSet.PtsFolder ? ((physicalTabbleSet.PtsFolder)pts.Item).Item : null;
    }

    /// <summary>
    /// The tabble that a block of the address bar shows.
    /// </summary>
    public static TabbleControl tcOfAtbBlock(atb_block ab) => (TabbleControl)ab.sp.Children[0];

    /// <summary>
    /// Shows the plus mark of a new block of the address bar (the block is combined with the
    /// ones before it), fading it in over the duration.
    /// </summary>
    public static void ab_set_plus_or_minus(atb_block ab, Duration durata_animaz)
    {
        ab.img_minus.Visibility = Visibility.Collapsed;
        ab.img_plus.Visibility = Visibility.Visible;
        ab.img_plus.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, durata_animaz));
    }

    /// <summary>
    /// Removes the item at the index; false when there is none there.
    /// </summary>
    public static bool removeAtSafe(ItemCollection items, int index)
    {
        if (index < 0 || index >= items.Count)
        {
            return false;
        }
        items.RemoveAt(index);
        return true;
    }
}
