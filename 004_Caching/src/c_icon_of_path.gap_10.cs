using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Core;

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
}

public partial class c_icon_of_path
{
    /// <summary>
    /// The shell icon of a special folder (Favorites, Computer...), small (16 px) or large
    /// (32 px). None when the folder does not exist on this machine or the shell gives no icon.
    /// </summary>
    public static FSharpOption<BitmapSource> _SystemIcon(bool small, ShellApi.CSIDL csidl)
    {
        IntPtr pidl = IntPtr.Zero;
        try
        {
            if (ShellApi.SHGetSpecialFolderLocation(IntPtr.Zero, csidl, out pidl) != 0 || pidl == IntPtr.Zero)
            {
                return FSharpOption<BitmapSource>.None;
            }
            ShellApi.SHFILEINFO info = new ShellApi.SHFILEINFO();
            uint flags = ShellApi.SHGFI_PIDL | ShellApi.SHGFI_ICON | (small ? ShellApi.SHGFI_SMALLICON : ShellApi.SHGFI_LARGEICON);
            ShellApi.SHGetFileInfo(pidl, 0, ref info, (uint)Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
            {
                return FSharpOption<BitmapSource>.None;
            }
            try
            {
                BitmapSource bmp = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                bmp.Freeze();
                return FSharpOption<BitmapSource>.Some(bmp);
            }
            finally
            {
                ShellApi.DestroyIcon(info.hIcon);
            }
        }
        catch (Exception)
        {
            // Off Windows, or with a shell that fails, the caller shows no icon.
            return FSharpOption<BitmapSource>.None;
        }
        finally
        {
            if (pidl != IntPtr.Zero)
            {
                ShellApi.CoTaskMemFree(pidl);
            }
        }
    }
}
