using System;
using System.Runtime.InteropServices;

namespace TaggerLibCSharp
{
    public static class WindowsThumbnailProvider
    {
        /// <summary>
        /// Frees a GDI object, such as the HBITMAP of a thumbnail, once it has been copied.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
