using Microsoft.FSharp.Core;
using Microsoft.Win32;

namespace TaggerLibCSharp
{
    public static class CDefaultBrowser
    {
        /// <summary>
        /// The program that opens web links for this user, as the path of its executable; None
        /// when Windows names none.
        /// </summary>
        public static FSharpOption<string> getDefaultBrowser()
        {
            string progId;
            using (RegistryKey choice = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                progId = choice?.GetValue("ProgId") as string;
            if (string.IsNullOrEmpty(progId))
                progId = "http";
            string command;
            using (RegistryKey open = Registry.ClassesRoot.OpenSubKey(progId + @"\shell\open\command"))
                command = open?.GetValue(null) as string;
            if (string.IsNullOrWhiteSpace(command))
                return null;
            command = command.Trim();
            // The command is the quoted executable followed by its arguments, or the bare executable.
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                return FSharpOption<string>.Some(end > 0 ? command.Substring(1, end - 1) : command.Trim('"'));
            }
            int exe = command.ToLowerInvariant().IndexOf(".exe");
            return FSharpOption<string>.Some(exe > 0 ? command.Substring(0, exe + 4) : command.Split(' ')[0]);
        }
    }
}
