using System.Drawing;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The program's tray icons. The pictures are missing, so each is a blank placeholder.
    /// </summary>
    public static class icons
    {
        public static Icon confidential => Blank();

        public static Icon TabblesLogo_XP_BundledAllSizes => Blank();

        private static Icon Blank()
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
                return Icon.FromHandle(bitmap.GetHicon());
        }
    }
}
