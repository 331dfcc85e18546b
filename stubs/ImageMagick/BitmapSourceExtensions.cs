// Stands in for Magick.NET's ToBitmapSource, which lives in a WPF add-on package of Magick.NET that no
// registry serves. It does the work for real: the image is written as PNG by Magick.NET and decoded by WPF.
using System.IO;
using System.Windows.Media.Imaging;

namespace ImageMagick;

public static class BitmapSourceExtensions
{
    public static BitmapSource ToBitmapSource(this IMagickImage image)
    {
        using (MemoryStream png = new MemoryStream(image.ToByteArray(MagickFormat.Png)))
            return BitmapFrame.Create(png, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
    }
}
