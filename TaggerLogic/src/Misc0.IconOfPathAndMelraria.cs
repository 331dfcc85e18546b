using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class Misc0
{
    /// <summary>
    /// The shell icon of a path as a bitmap: small (16 px) when <paramref name="small"/> is set,
    /// jumbo when <paramref name="jumbo"/> is set, otherwise large. With
    /// <paramref name="accedoAlDisco"/> the shell may read the disk to find the icon. A path whose
    /// icon cannot be had, or whose icon is not a bitmap, gives None.
    /// </summary>
    public static FSharpAsync<FSharpOption<BitmapSource>> iconOfPath(string path, bool small, bool accedoAlDisco, bool jumbo)
    {
        c_icon_of_path.IconOrThumbSize size = small ? c_icon_of_path.IconOrThumbSize.Small
            : jumbo ? c_icon_of_path.IconOrThumbSize.Jumbo
            : c_icon_of_path.IconOrThumbSize.Large;
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.TryWith(
            builder.Bind(MiscBeforeDb.iconOfPathSized(size, path, accedoAlDisco), FSharpFunc<ImageSource, FSharpAsync<FSharpOption<BitmapSource>>>.FromConverter(img =>
            {
                BitmapSource bmp = img as BitmapSource;
                return builder.Return(bmp == null ? FSharpOption<BitmapSource>.None : FSharpOption<BitmapSource>.Some(bmp));
            })),
            FSharpFunc<Exception, FSharpAsync<FSharpOption<BitmapSource>>>.FromConverter(ex => builder.Return(FSharpOption<BitmapSource>.None)));
    }

    /// <summary>
    /// Tells the user, in a message box over <paramref name="owner"/>, that the database could not
    /// be set up because Melraria products are installed, which are incompatible with the local
    /// edition. Must run on the UI thread.
    /// </summary>
    public static void showMelraria(Window owner)
    {
        string text = Tabbles_decl.sd("{PRODUCT} Local cannot run while Melraria products are installed, because they are incompatible with it. Please uninstall them; see our blog post for more information and instructions.");
        System.Windows.MessageBox.Show(owner, text, Tabbles_decl.sd(TaggerLibCSharp.Resource1.error), MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
