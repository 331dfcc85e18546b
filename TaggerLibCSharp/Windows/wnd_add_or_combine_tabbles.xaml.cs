using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The quick dialog where the user tags or untags the selected files: the tags they already have, and
    /// the tag selector for more. Its resources hold the pictures and the brush that the program reads from it.
    /// </summary>
    public partial class wnd_add_or_combine_tabbles : Window
    {
        /// <summary>The keys of the pictures that the program reads from this window's resources.</summary>
        private static readonly string[] pictureKeys =
        {
            "bitmap_gear", "bitmap_cloud", "bitmapMergedTabble", "bitmapPeople", "bitmapAutoTaggingBig",
            "bitmapQuickOpenTags", "bitmapGlobalSearch", "bitmapPlus16", "bitmapComment16", "bitmapAutoCreateTag16",
            "bitmapHandShared", "bitmapMinus16", "bitmapConfidential16", "bitmapTabblesLogo16",
            "bitmap_icon_file_generic", "gIconEmail", "gIconContact", "tabbles_grey", "bitmap_maximize_maximize",
            "bitmap_maximize_restore", "bitmap_combine", "bitmap_open_tabble", "bitmap_desktop"
        };

        public wnd_add_or_combine_tabbles()
        {
            InitializeComponent();
            // The pictures are missing, so each key holds a blank placeholder.
            foreach (string key in pictureKeys)
            {
                Resources[key] = BlankPicture();
            }
        }

        /// <summary>A transparent 16x16 picture, as a BitmapImage like the real ones.</summary>
        private static BitmapImage BlankPicture()
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4)));
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            BitmapImage picture = new BitmapImage();
            picture.BeginInit();
            picture.CacheOption = BitmapCacheOption.OnLoad;
            picture.StreamSource = stream;
            picture.EndInit();
            return picture;
        }
    }
}
