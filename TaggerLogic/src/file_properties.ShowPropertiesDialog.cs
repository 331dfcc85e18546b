/*
 * Opens the Windows shell's properties dialog for a path by filling a SHELLEXECUTEINFO and passing
 * it to ShellExecuteEx with the "properties" verb; the method returns the call's success flag.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Shows the system's properties dialog of a file (the shell's "properties" verb), as the
/// C2_show_properties_dialog command asks.
/// </summary>
public static class file_properties
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHELLEXECUTEINFO
    {
        public int cbSize;
        public uint fMask;
        public IntPtr hwnd;
        public string lpVerb;
        public string lpFile;
        public string lpParameters;
        public string lpDirectory;
        public int nShow;
        public IntPtr hInstApp;
        public IntPtr lpIDList;
        public string lpClass;
        public IntPtr hkeyClass;
        public uint dwHotKey;
        public IntPtr hIcon;
        public IntPtr hProcess;
    }

    /// <summary>
    /// This mask makes the shell run the verb through the item's context-menu handlers, which the
    /// "properties" verb needs.
    /// </summary>
    private const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;
    private const int SW_SHOW = 5;

    [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

    public static bool show_properties_for_file(string path)
    {
        var info = new SHELLEXECUTEINFO();
        // The shell reads cbSize to learn which layout of the structure it was given, so it must
        // be the marshalled size.
        info.cbSize = Marshal.SizeOf(info);
        info.fMask = SEE_MASK_INVOKEIDLIST;
        info.lpVerb = "properties";
        info.lpFile = path;
        info.nShow = SW_SHOW;
        return ShellExecuteEx(ref info);
    }
}
