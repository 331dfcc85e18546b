using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

/// <summary>
/// Members of mainSplit1 that mainRec uses and no file held, written from their callers; the
/// functions start the closures of mainSplit1 and mainRec that do their work.
/// </summary>
public static partial class mainSplit1
{
    /// <summary>
    /// Whether a tabble's nucleus shows the first letters of its name (the saved value is loaded
    /// at start-up).
    /// </summary>
    public static bool g_show_text_in_nucleus { get; set; } = true;

    /// <summary>
    /// Whether the extended options of the dialog that creates a tabble were left open.
    /// </summary>
    public static bool gNewTabbleOptionsExpanded { get; set; } = false;

    /// <summary>
    /// A click on the empty part of a file panel: nothing stays selected and the preview is cleared.
    /// </summary>
    public static FSharpAsync<Unit> file_panel_cliccato_nel_vuoto(wnd_file_panel fp) =>
        DefaultAsyncBuilder.Delay<Unit>(new mainRec.ResetSelectionAsync(fp));

    /// <summary>
    /// Asks the update service for a newer version; with an owner (the user asked) the progress
    /// and the answer are shown.
    /// </summary>
    public static FSharpAsync<Unit> check_update_connect_internet<T>(bool initiatedManually, FSharpOption<T> maybeOwner) =>
        DefaultAsyncBuilder.Delay<Unit>(new CheckForUpdateAsync<T>(initiatedManually, maybeOwner));

    /// <summary>
    /// Shows again the hints and confirmations the user had turned off.
    /// </summary>
    public static FSharpAsync<Unit> reenable_all_hints_and_confirmations(System.Windows.Window owner) =>
        DefaultAsyncBuilder.Delay<Unit>(new EnableContextMenuAsync(owner));

    /// <summary>
    /// The picture a tabble's nucleus shows: none (the nucleus shows a short text instead), an
    /// image brush, or a brush parsed from a drawing. Equality is F#'s for a union whose fields
    /// are WPF brushes: same case and the same brush objects; F# gives such a union no ordering.
    /// </summary>
    [System.Serializable]
    public abstract class drawingbrush_type : System.IEquatable<drawingbrush_type>, System.Collections.IStructuralEquatable
    {
        internal drawingbrush_type(int tag) { Tag = tag; }

        public int Tag { get; }

        public bool IsDbr_none => Tag == 0;

        public static drawingbrush_type Dbr_none { get; } = new _Dbr_none();

        public static drawingbrush_type NewDbr_imagebrush(System.Windows.Media.ImageBrush item) => new Dbr_imagebrush(item);

        [System.Serializable]
        internal sealed class _Dbr_none : drawingbrush_type
        {
            internal _Dbr_none() : base(0) { }
        }

        [System.Serializable]
        public sealed class Dbr_imagebrush : drawingbrush_type
        {
            internal Dbr_imagebrush(System.Windows.Media.ImageBrush item) : base(1) { this.item = item; }

            public readonly System.Windows.Media.ImageBrush item;
        }

        [System.Serializable]
        public sealed class Dbr_parsed : drawingbrush_type
        {
            internal Dbr_parsed(System.Windows.Media.TileBrush item) : base(2) { this.item = item; }

            public readonly System.Windows.Media.TileBrush item;
        }

        private object brushOf() =>
            this is Dbr_imagebrush i ? (object)i.item : this is Dbr_parsed p ? p.item : null;

        public bool Equals(drawingbrush_type other) =>
            other != null && other.Tag == Tag && Equals(brushOf(), other.brushOf());

        public override bool Equals(object obj) => Equals(obj as drawingbrush_type);

        public bool Equals(object other, System.Collections.IEqualityComparer comp) => Equals(other as drawingbrush_type);

        public override int GetHashCode() => Tag * 31 + (brushOf()?.GetHashCode() ?? 0);

        public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();
    }
}
