using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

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
        DESKTOP = 0x0000,
        PROGRAMS = 0x0002,
        PERSONAL = 0x0005,
        FAVORITES = 0x0006,
        RECENT = 0x0008,
        DESKTOPDIRECTORY = 0x0010,
        DRIVES = 0x0011,
        NETWORK = 0x0012,
        APPDATA = 0x001a,
        LOCAL_APPDATA = 0x001c,
        MYPICTURES = 0x0027,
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

    internal const uint SHGFI_ICON = 0x000000100;
    internal const uint SHGFI_LARGEICON = 0x000000000;
    internal const uint SHGFI_SMALLICON = 0x000000001;
    internal const uint SHGFI_PIDL = 0x000000008;

    [DllImport("shell32.dll")]
    internal static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, CSIDL nFolder, out IntPtr ppidl);

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr SHGetFileInfo(IntPtr pidl, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

    [DllImport("user32.dll")]
    internal static extern bool DestroyIcon(IntPtr hIcon);

    [DllImport("ole32.dll")]
    internal static extern void CoTaskMemFree(IntPtr pv);

    internal const uint SHGFI_SYSICONINDEX = 0x000004000;
    internal const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
    internal const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
    internal const uint FILE_ATTRIBUTE_NORMAL = 0x80;

    /// <summary>
    /// The system image lists: 16, 32, 48 and 256 pixels.
    /// </summary>
    internal const int SHIL_LARGE = 0;
    internal const int SHIL_SMALL = 1;
    internal const int SHIL_EXTRALARGE = 2;
    internal const int SHIL_JUMBO = 4;
    internal const int ILD_TRANSPARENT = 0x00000001;

    [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
    internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

    [DllImport("shell32.dll", EntryPoint = "#727")]
    internal static extern int SHGetImageList(int iImageList, ref Guid riid, out IImageList ppv);

    internal static Guid IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");

    /// <summary>
    /// The system image list; only GetIcon is called, the slots before it keep the vtable order.
    /// </summary>
    [ComImport]
    [Guid("46EB5926-582E-4017-9FDF-E8998DAA0950")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IImageList
    {
        [PreserveSig] int Add(IntPtr hbmImage, IntPtr hbmMask, ref int pi);
        [PreserveSig] int ReplaceIcon(int i, IntPtr hicon, ref int pi);
        [PreserveSig] int SetOverlayImage(int iImage, int iOverlay);
        [PreserveSig] int Replace(int i, IntPtr hbmImage, IntPtr hbmMask);
        [PreserveSig] int AddMasked(IntPtr hbmImage, int crMask, ref int pi);
        [PreserveSig] int Draw(IntPtr pimldp);
        [PreserveSig] int Remove(int i);
        [PreserveSig] int GetIcon(int i, int flags, ref IntPtr picon);
    }
}

public partial class c_icon_of_path
{
    /// <summary>
    /// The sizes of the icons and thumbnails of the file panels: 16, 32, 48 and 256 pixels.
    /// </summary>
    public enum IconOrThumbSize
    {
        Small,
        Medium,
        Large,
        Jumbo
    }

    /// <summary>
    /// The icon that the shell shows for the path, at the size. With accedoAlDisco the shell may
    /// read the file (for the icon the file itself holds); without it the icon comes from the
    /// file's type alone. Throws when the shell gives no icon.
    /// </summary>
    public static ImageSource icon_of_path(string path, IconOrThumbSize size, bool accedoAlDisco)
    {
        ShellApi.SHFILEINFO info = new ShellApi.SHFILEINFO();
        uint flags = ShellApi.SHGFI_SYSICONINDEX;
        uint attributes = 0;
        if (!accedoAlDisco)
        {
            flags |= ShellApi.SHGFI_USEFILEATTRIBUTES;
            // Without reading the disk a path without extension is taken for a folder.
            attributes = path.EndsWith("\\") || Path.GetExtension(path) == "" ? ShellApi.FILE_ATTRIBUTE_DIRECTORY : ShellApi.FILE_ATTRIBUTE_NORMAL;
        }
        if (ShellApi.SHGetFileInfo(path, attributes, ref info, (uint)Marshal.SizeOf(info), flags) == IntPtr.Zero)
        {
            throw new IOException("the shell gives no icon for " + path);
        }
        int list = size == IconOrThumbSize.Small ? ShellApi.SHIL_SMALL
            : size == IconOrThumbSize.Medium ? ShellApi.SHIL_LARGE
            : size == IconOrThumbSize.Large ? ShellApi.SHIL_EXTRALARGE
            : ShellApi.SHIL_JUMBO;
        ShellApi.IImageList images;
        Marshal.ThrowExceptionForHR(ShellApi.SHGetImageList(list, ref ShellApi.IID_IImageList, out images));
        IntPtr hIcon = IntPtr.Zero;
        Marshal.ThrowExceptionForHR(images.GetIcon(info.iIcon, ShellApi.ILD_TRANSPARENT, ref hIcon));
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
