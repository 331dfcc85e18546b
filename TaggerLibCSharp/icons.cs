using System.Drawing;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The program's tray icons. The pictures are missing, so each is a blank placeholder: a plain
    /// opaque square, so that the tray icon can be seen and clicked.
    /// </summary>
    public static class icons
    {
        public static Icon confidential => Blank();

        public static Icon TabblesLogo_XP_BundledAllSizes => Blank();

        private static Icon Blank()
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.SteelBlue);
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
