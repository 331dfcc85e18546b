using System.Windows;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

namespace Caching
{
    /// <summary>
    /// Process-wide values of MiscAfterDb: the margin between separated items, the opener of the
    /// rules dialog (set by the main window at start), the brushes of the tree items (set at start
    /// once the resources are loaded) and the endings of the folders that a browser saves beside a
    /// web page.
    /// </summary>
    internal static class AppResources
    {
        internal static readonly Thickness MarginSep = new Thickness(0.0, 4.0, 0.0, 4.0);

        internal static readonly FSharpRef<FSharpOption<FSharpFunc<FSharpOption<logicalRule>, FSharpFunc<userData, FSharpAsync<Unit>>>>> GuiOpenRulesDialog =
            new FSharpRef<FSharpOption<FSharpFunc<FSharpOption<logicalRule>, FSharpFunc<userData, FSharpAsync<Unit>>>>>(null);

        internal static SolidColorBrush ScbBgTreeItemMouseOver;

        internal static SolidColorBrush ScbTransparent;

        /// <summary>
        /// A page saved as "a.htm" keeps its pictures in "a_files" (or a translated ending).
        /// </summary>
        internal static readonly FSharpList<string> SuffissiDirsAssociateAiFileHtm =
            ListModule.OfArray(new[] { "_files", "_file", "-Dateien", "_fichiers", "_archivos", "_arquivos", "_bestanden" });
    }
}
