using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Core;

namespace TaggerLibCSharp
{
    /// <summary>
    /// The icons that the Windows shell shows for files, folders and special folders.
    /// </summary>
    public static class c_icon_of_path
    {
        /// <summary>
        /// The sizes of the shell's image lists: 16, 32, 48 and 256 pixels.
        /// </summary>
        public enum IconOrThumbSize
        {
            Small,
            Medium,
            Large,
            Jumbo
        }

        /// <summary>
        /// The shell's icon of a file or folder. With accedoAlDisco false the disk is not read: the
        /// icon is the one of the name's type (its extension), as for a file that is not there.
        /// </summary>
        public static ImageSource icon_of_path(string path, IconOrThumbSize size, bool accedoAlDisco)
        {
            var info = new ShellApi.SHFILEINFO();
            uint flags = ShellApi.SHGFI_SYSICONINDEX | (accedoAlDisco ? 0 : ShellApi.SHGFI_USEFILEATTRIBUTES);
            if (ShellApi.SHGetFileInfo(path, ShellApi.FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags) == IntPtr.Zero)
            {
                throw new FileNotFoundException("The shell has no icon for this path.", path);
            }
            int imageList = size == IconOrThumbSize.Small ? ShellApi.SHIL_SMALL
                : size == IconOrThumbSize.Medium ? ShellApi.SHIL_LARGE
                : size == IconOrThumbSize.Large ? ShellApi.SHIL_EXTRALARGE
                : ShellApi.SHIL_JUMBO;
            Guid iidImageList = ShellApi.IID_IImageList;
            Marshal.ThrowExceptionForHR(ShellApi.SHGetImageList(imageList, ref iidImageList, out IntPtr himl));
            IntPtr hIcon;
            try
            {
                hIcon = ShellApi.ImageList_GetIcon(himl, info.iIcon, ShellApi.ILD_TRANSPARENT);
            }
            finally
            {
                Marshal.Release(himl);
            }
            if (hIcon == IntPtr.Zero)
            {
                throw new FileNotFoundException("The shell has no icon for this path.", path);
            }
            return BitmapOfIcon(hIcon);
        }

        /// <summary>
        /// The shell's icon of a special folder (Favorites, Computer...), small (16 px) or large
        /// (32 px). None when the folder does not exist on this machine or the shell gives no icon.
        /// </summary>
        public static FSharpOption<BitmapSource> _SystemIcon(bool small, ShellApi.CSIDL csidl)
        {
            if (ShellApi.SHGetSpecialFolderLocation(IntPtr.Zero, csidl, out IntPtr pidl) != 0 || pidl == IntPtr.Zero)
            {
                return null;
            }
            try
            {
                var info = new ShellApi.SHFILEINFO();
                uint flags = ShellApi.SHGFI_PIDL | ShellApi.SHGFI_ICON | (small ? ShellApi.SHGFI_SMALLICON : ShellApi.SHGFI_LARGEICON);
                ShellApi.SHGetFileInfo(pidl, 0, ref info, (uint)Marshal.SizeOf(info), flags);
                return info.hIcon == IntPtr.Zero ? null : FSharpOption<BitmapSource>.Some(BitmapOfIcon(info.hIcon));
            }
            finally
            {
                ShellApi.CoTaskMemFree(pidl);
            }
        }

        /// <summary>
        /// Copies the icon into a frozen bitmap (usable from any thread) and frees the icon.
        /// </summary>
        private static BitmapSource BitmapOfIcon(IntPtr hIcon)
        {
            try
            {
                BitmapSource bmp = Imaging.CreateBitmapSourceFromHIcon(hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                bmp.Freeze();
                return bmp;
            }
            finally
            {
                ShellApi.DestroyIcon(hIcon);
            }
        }
    }

    /// <summary>
    /// The parts of the Windows shell API that the icon helpers call.
    /// </summary>
    public static class ShellApi
    {
        /// <summary>
        /// Special folders of the shell (CSIDL values).
        /// </summary>
        public enum CSIDL
        {
            FAVORITES = 0x0006,
            DRIVES = 0x0011
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        internal const uint SHGFI_ICON = 0x100;
        internal const uint SHGFI_LARGEICON = 0x0;
        internal const uint SHGFI_SMALLICON = 0x1;
        internal const uint SHGFI_PIDL = 0x8;
        internal const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        internal const uint SHGFI_SYSICONINDEX = 0x4000;
        internal const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        internal const int SHIL_LARGE = 0;
        internal const int SHIL_SMALL = 1;
        internal const int SHIL_EXTRALARGE = 2;
        internal const int SHIL_JUMBO = 4;
        internal const int ILD_TRANSPARENT = 0x1;
        internal static readonly Guid IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr SHGetFileInfo(IntPtr pidl, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll")]
        internal static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, CSIDL nFolder, out IntPtr ppidl);

        /// <summary>
        /// The shell's image list of a size; the interface pointer stands for an HIMAGELIST.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "#727")]
        internal static extern int SHGetImageList(int iImageList, ref Guid riid, out IntPtr ppv);

        [DllImport("comctl32.dll")]
        internal static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags);

        [DllImport("user32.dll")]
        internal static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("ole32.dll")]
        internal static extern void CoTaskMemFree(IntPtr pv);
    }
}
