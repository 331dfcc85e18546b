using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.FSharp.Core;

public static partial class MiscBeforeDb
{
    /// <summary>
    /// The function that a reference cell holds; the cells of the functions of later modules are
    /// filled at start-up, so an empty one is a fault.
    /// </summary>
    public static T callRef<T>(FSharpRef<FSharpOption<T>> mf)
    {
        FSharpOption<T> f = mf.contents;
        return f == null ? Tabbles_decl.fail2<T>("callRef: the function reference has not been set") : f.Value;
    }

    /// <summary>
    /// The password stored for a user imported from Active Directory, who signs in through the
    /// directory and never types it: random bytes in hexadecimal, so that nobody can work it out.
    /// </summary>
    public static string scramblaPasswordAd(string userName)
    {
        byte[] bytes = new byte[32];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
