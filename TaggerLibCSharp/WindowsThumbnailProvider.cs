using System;
using System.IO;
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

        /// <summary>
        /// The shell's thumbnail of a file, at most width x height pixels, as an HBITMAP that the
        /// caller frees with DeleteObject. A file without a thumbnail gives a COMException (no icon
        /// is given in its place); a missing file gives a FileNotFoundException.
        /// </summary>
        public static IntPtr GetHBitmap(string fileName, int width, int height)
        {
            SHCreateItemFromParsingName(Path.GetFullPath(fileName), IntPtr.Zero, typeof(IShellItemImageFactory).GUID, out IShellItemImageFactory factory);
            try
            {
                IntPtr hBitmap;
                Marshal.ThrowExceptionForHR(factory.GetImage(new SIZE { cx = width, cy = height }, SIIGBF_THUMBNAILONLY, out hBitmap));
                return hBitmap;
            }
            finally
            {
                Marshal.ReleaseComObject(factory);
            }
        }

        private const int SIIGBF_THUMBNAILONLY = 0x08;

        [StructLayout(LayoutKind.Sequential)]
        private struct SIZE
        {
            public int cx;
            public int cy;
        }

        [ComImport]
        [Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            [PreserveSig]
            int GetImage(SIZE size, int flags, out IntPtr phbm);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void SHCreateItemFromParsingName(string pszPath, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out IShellItemImageFactory ppv);
    }
}
