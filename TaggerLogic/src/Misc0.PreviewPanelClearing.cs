using System.Linq;
using System.Windows;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class Misc0
{
    /// <summary>
    /// The token of the latest request to fill the preview panel; a request whose token is no
    /// longer this one stops writing the panel.
    /// </summary>
    public static object tokenCheDenotaIlPermessoDiScrivereIlPreviewPanel { get; set; } = new object();

    /// <summary>
    /// Empties the preview panel of the file panel (the pictures and the comments and tags), and
    /// takes the right to write it away from the requests still running.
    /// </summary>
    public static FSharpAsync<Unit> clearPreviewSidePanel(wnd_file_panel fp)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(u =>
        {
            tokenCheDenotaIlPermessoDiScrivereIlPreviewPanel = new object();
            foreach (UIElement el in fp.dpThumbnail.Children.OfType<UIElement>().Where(el => el != fp.txtPreviewNotSupported).ToList())
            {
                fp.dpThumbnail.Children.Remove(el);
            }
            fp.txtPreviewNotSupported.Visibility = Visibility.Collapsed;
            fp.svCommentsAndTags.Content = null;
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }));
    }
}
