using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace TaggerLibCSharp
{
    public static class FingerPrint
    {
        /// <summary>
        /// A fingerprint of this computer: the SHA-256 of its Windows installation id, name,
        /// processor count and system version, as upper-case hex.
        /// </summary>
        public static Task<string> ValueSha()
        {
            return Task.Run(() =>
            {
                string machineGuid;
                using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                    machineGuid = key?.GetValue("MachineGuid") as string ?? "";
                string parts = string.Join("|", machineGuid, Environment.MachineName, Environment.ProcessorCount, Environment.OSVersion.VersionString);
                using (SHA256 sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(parts))).Replace("-", "");
            });
        }
    }
}
