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
    /// image brush, or a brush parsed from a drawing.
    /// </summary>
    public class drawingbrush_type
    {
        internal drawingbrush_type() { }

        public static drawingbrush_type Dbr_none { get; } = new drawingbrush_type();

        public bool IsDbr_none => this == Dbr_none;

        public static drawingbrush_type NewDbr_imagebrush(System.Windows.Media.ImageBrush item) => new Dbr_imagebrush(item);

        public sealed class Dbr_imagebrush : drawingbrush_type
        {
            internal Dbr_imagebrush(System.Windows.Media.ImageBrush item) { this.item = item; }

            public readonly System.Windows.Media.ImageBrush item;
        }

        public sealed class Dbr_parsed : drawingbrush_type
        {
            internal Dbr_parsed(System.Windows.Media.TileBrush item) { this.item = item; }

            public readonly System.Windows.Media.TileBrush item;
        }
    }
}
