using System;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

/// <summary>
/// The types of MiscAfterDb2 that only the main modules use and no file held, written from their
/// callers: what the user chose for a folder being tagged, and the answer kept for each folder.
/// </summary>
public static partial class MiscAfterDb2
{
    /// <summary>
    /// The choice made for a folder that is being tagged.
    /// </summary>
    public static class dct
    {
        /// <summary>
        /// Filters of the recursive tagging of a folder: only files whose name contains NameContains, and
        /// only files with extension Extension (null: no filter).
        /// </summary>
        public sealed class tagFolderRecOptions
        {
            public readonly string NameContains;
            public readonly string Extension;

            public tagFolderRecOptions(string NameContains, string Extension)
            {
                this.NameContains = NameContains;
                this.Extension = Extension;
            }
        }

        /// <summary>
        /// Whether the folder's tags go to what it holds now: not at all, only to the folder, or
        /// to all it contains, in a background task.
        /// </summary>
        public abstract class applyRuleNow
        {
            public static applyRuleNow ArnYesSimple { get; } = new _ArnYesSimple();
            public static applyRuleNow NewArnYesRecursive(tagFolderRecOptions item) => new ArnYesRecursive(item);

            public sealed class NoRule : applyRuleNow
            {
            }

            internal sealed class _ArnYesSimple : applyRuleNow
            {
            }

            public sealed class ArnYesRecursive : applyRuleNow
            {
                public readonly tagFolderRecOptions item;

                internal ArnYesRecursive(tagFolderRecOptions item)
                {
                    this.item = item;
                }
            }
        }

        /// <summary>
        /// Whether a tagging rule is created on the folder, so that files added to it later get
        /// its tags; CrnYes carries the flag handed to addRuleOnPath2.
        /// </summary>
        public abstract class createRuleNow
        {
            public static createRuleNow CrnNo { get; } = new _CrnNo();
            public static createRuleNow NewCrnYes(bool item) => new CrnYes(item);

            internal sealed class _CrnNo : createRuleNow
            {
            }

            public sealed class CrnYes : createRuleNow
            {
                public readonly bool item;

                internal CrnYes(bool item)
                {
                    this.item = item;
                }
            }
        }

        public sealed class t
        {
            public readonly applyRuleNow ApplyRuleNow;
            public readonly createRuleNow CreateRuleNow;

            public t(applyRuleNow ApplyRuleNow, createRuleNow CreateRuleNow)
            {
                this.ApplyRuleNow = ApplyRuleNow;
                this.CreateRuleNow = CreateRuleNow;
            }
        }
    }

    /// <summary>
    /// What the right mouse button was pressed on in a file panel.
    /// </summary>
    public abstract class su_cosa_ho_premuto_fp
    {
        public static su_cosa_ho_premuto_fp ScpNothing { get; } = new _ScpNothing();
        public static su_cosa_ho_premuto_fp NewScpFile(TaggerLibCSharp.i_file_item item) => new ScpFile(item);
        public static su_cosa_ho_premuto_fp NewScpTabble(TaggerLibCSharp.ISelectableTabble item) => new ScpTabble(item);

        internal sealed class _ScpNothing : su_cosa_ho_premuto_fp
        {
        }

        public sealed class ScpFile : su_cosa_ho_premuto_fp
        {
            public readonly TaggerLibCSharp.i_file_item item;

            internal ScpFile(TaggerLibCSharp.i_file_item item)
            {
                this.item = item;
            }
        }

        public sealed class ScpTabble : su_cosa_ho_premuto_fp
        {
            public readonly TaggerLibCSharp.ISelectableTabble item;

            internal ScpTabble(TaggerLibCSharp.ISelectableTabble item)
            {
                this.item = item;
            }
        }
    }

    /// <summary>
    /// The right mouse button is down on what item holds; releasing it opens the menu of that.
    /// </summary>
    public sealed class RmbPressedOn : rmb_maybe_dragging_fp
    {
        public readonly su_cosa_ho_premuto_fp item;

        public RmbPressedOn(su_cosa_ho_premuto_fp item) : base(0)
        {
            this.item = item;
        }
    }

    /// <summary>
    /// The answer for one folder: the folder, the choice made for it, and the choice to reuse for
    /// the folders after it (None: ask again).
    /// </summary>
    public sealed class folderCatResult
    {
        public readonly fileInDbFormat folder;
        public readonly dct.t choice;
        public readonly FSharpOption<dct.t> ChoiceForNextFolders;

        public folderCatResult(fileInDbFormat folder, dct.t choice, FSharpOption<dct.t> ChoiceForNextFolders)
        {
            this.folder = folder;
            this.choice = choice;
            this.ChoiceForNextFolders = ChoiceForNextFolders;
        }
    }

    /// <summary>
    /// Fits the tags of the side tree of a panel to its suggestions: with the combinable tab
    /// chosen only the suggested tags show, and a tag shows its triangle when it has children
    /// among the suggestions.
    /// </summary>
    public static void aggiornaAspettoDeiTabbleNelSideTreeInBaseAllaSituazione(TaggerLibCSharp.wnd_file_panel fp)
    {
        if (fp.SuggestedTabbles == null)
        {
            return;
        }
        Tabbles_decl.suggestedTabblesComputationResult sugg = fp.SuggestedTabbles.Value;
        bool all = fp.tiAllTabbles.IsSelected;
        void update(System.Windows.Controls.ItemCollection items)
        {
            foreach (object it in items)
            {
                if (it is System.Windows.Controls.TreeViewItem tvi && tvi.Header is TaggerLibCSharp.ucTabbleTree t)
                {
                    tvi.Visibility = all || sugg.stcrAllSuggestedNodes2.Contains(t.m_ak) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    Misc.tviSetVisibilityOfTriangle(tvi, Misc.itemDefault(sugg.stcrChildrenOf2, t.m_ak, new System.Collections.Generic.HashSet<Tabbles_decl.phTabble>()).Count > 0);
                    update(tvi.Items);
                }
            }
        }
        update(fp.tv.Items);
    }
}
