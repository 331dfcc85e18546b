using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Windows;
using static Tabbles_decl;

/// <summary>
/// Members of Misc's types and values that no file of the module held, written from their callers.
/// </summary>
public static partial class Misc
{
    public sealed partial class restartOrShutdown
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly restartOrShutdown _unique_RosRestart = new restartOrShutdown(0);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly restartOrShutdown _unique_RosShutdown = new restartOrShutdown(1);
    }

    public sealed partial class activationResult
    {
        /// <summary>
        /// The tags by the outcome they report: a licence the program does not handle, the user
        /// quitting the manual activation, a serial used by someone else or on too many machines,
        /// a serial activated too soon, too late, or not enabled for online activation.
        /// </summary>
        public static class Tags
        {
            public const int activationResultActivatedByBulk = 3;
            public const int activationResultFailed = 4;
            public const int activationResultFailed3Machines = 5;
            public const int activationResultLicenseChange = 6;
            public const int activationResultDataProblem = 7;
            public const int activationResultFailed7Days = 8;
            public const int activationResultFailedRepeated = 9;
            public const int activationResultFailedSerialNotYetEnabled = 10;
        }
    }

    public sealed partial class smallLarge : FsStructural<smallLarge>
    {
        internal smallLarge(int _tag) : base(_tag)
        {
            this._tag = _tag;
        }

        public bool IsSmall => _tag == 0;
    }

    /// <summary>
    /// What the user is typing into the quick dialog for. Only CcsddtTabblesToRemoveFromFiles (tag
    /// 3) carries data.
    /// </summary>
    public partial class che_cosa_sto_digitando_da_tastiera : FsStructural<che_cosa_sto_digitando_da_tastiera>
    {
        internal che_cosa_sto_digitando_da_tastiera(int _tag) : base(_tag)
        {
        }

        public static che_cosa_sto_digitando_da_tastiera Ccsddt_tabbles_to_add_to_files { get; } = new che_cosa_sto_digitando_da_tastiera(0);
        public static che_cosa_sto_digitando_da_tastiera Ccsddt_combo_tabble { get; } = new che_cosa_sto_digitando_da_tastiera(1);
        public static che_cosa_sto_digitando_da_tastiera CcsddtTabblesToCreateForSubUsers { get; } = new che_cosa_sto_digitando_da_tastiera(2);
        public static che_cosa_sto_digitando_da_tastiera CcsddtTabblesToBeAppliedByRule { get; } = new che_cosa_sto_digitando_da_tastiera(4);
    }

    public partial class import_result
    {
        public bool Equals(import_result obj) => obj != null && obj._tag == _tag;
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as import_result);
        public int GetHashCode(IEqualityComparer comp) => _tag;
    }

    /// <summary>
    /// A command of the file context menu; each case class fixes its tag through the constructor.
    /// </summary>
    public abstract partial class command2 : FsStructural<command2>
    {
        internal command2(int _tag) : base(_tag)
        {
        }

        public static partial class Tags
        {
            public const int C2_enter_dir = 1;
            public const int C2_special_attach_tabbles_to_cts = 2;
            public const int C2_special_rename_ct = 3;
            public const int C2_special_delete_cts = 4;
            public const int C2_special_detach_tabbles_from_cts = 5;
            public const int C2_open_with_explorer = 6;
            public const int C2_locate_in_explorer = 7;
            public const int C2_locate_in_tabbles = 8;
            public const int C2_copy_path_to_clipboard = 9;
            /// <summary>
            /// The set-wallpaper case, which the menu no longer implements.
            /// </summary>
            public const int unused_not_impl_v_c_bf_fr_ = 10;
            public const int C2_open_folder_of_file = 11;
            public const int C2_show_properties_dialog = 12;
            public const int C2_open_url_in_browser = 13;
            public const int C2_open_generic = 14;
            public const int C2_displayAllShadowFilesInThisFolder = 15;
        }

        public static command2 NewC2_special_rename_ct(ctInDbFormat item) => new C2_special_rename_ct(item);
        public static command2 NewC2_special_delete_cts(FSharpList<ctInDbFormat> item) => new C2_special_delete_cts(item);
        public static command2 NewC2_locate_in_explorer(fileInDbFormat item) => new C2_locate_in_explorer(item);
        public static command2 NewC2_locate_in_tabbles(fileInDbFormat item) => new C2_locate_in_tabbles(item);
        public static command2 NewC2_show_properties_dialog(fileInDbFormat item) => new C2_show_properties_dialog(item);
    }

    public sealed partial class AkaEntry : FsStructural<AkaEntry>
    {
        public AkaEntry(phTabble tabble, what_canvas_to_put_tabble_into canvasTarget, ListItemOrigin akaPos, initTabbleElementData initData, bool akaIsCombinable) : base(0)
        {
            this.tabble = tabble;
            this.canvasTarget = canvasTarget;
            this.anchor = akaPos;
            this.initData = initData;
            this.isCombinable = akaIsCombinable;
        }
    }

    /// <summary>
    /// How the smooth scrolling of a file panel is driven. SssMousePosDependentFp (tag 8) scrolls
    /// the panel toward the mouse position in its tree and in its body; the tags in between were
    /// the desktop scrolling states, which no longer exist.
    /// </summary>
    public abstract class smooth_scroll_state
    {
        internal smooth_scroll_state()
        {
        }

        public abstract int Tag { get; }
        public static smooth_scroll_state SssNone { get; } = new _SssNone();

        internal sealed class _SssNone : smooth_scroll_state
        {
            public override int Tag => 0;
        }

        public sealed class SssMousePosDependentFp : smooth_scroll_state
        {
            internal readonly TaggerLibCSharp.wnd_file_panel item1;
            internal readonly FSharpOption<Point> item2;
            internal readonly FSharpOption<Point> item3;

            internal SssMousePosDependentFp(TaggerLibCSharp.wnd_file_panel item1, FSharpOption<Point> item2, FSharpOption<Point> item3)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            public override int Tag => 8;
        }
    }
}
