using System;
using System.IO;

/// <summary>
/// The program's log: every module appends its lines to one text file, the core log, which the
/// crash dialog opens for the user.
/// </summary>
public static class myLog
{
    private static readonly object logLock = new object();

    public static string getCoreLogPath()
    {
        return Path.Combine(Path.GetTempPath(), "tabbles_core_log.txt");
    }

    /// <summary>
    /// The version of this build, such as "6.0.1.0"; the update check splits it on the dots.
    /// </summary>
    public static string code_version()
    {
        return typeof(myLog).Assembly.GetName().Version.ToString();
    }

    /// <summary>
    /// Appends a time-stamped line to the core log. A non-null context (an exception, an async
    /// operation) is written after the text. Logging never throws: a log that cannot be written
    /// is skipped.
    /// </summary>
    public static void logPrint(string s, object context, bool alsoToDebugOutput)
    {
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + s
            + (context == null ? "" : " " + context.ToString());
        if (alsoToDebugOutput)
        {
            System.Diagnostics.Debug.WriteLine(line);
        }
        try
        {
            lock (logLock)
            {
                File.AppendAllText(getCoreLogPath(), line + Environment.NewLine);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Disposes the object, logging instead of throwing when disposing fails; null is ignored.
    /// </summary>
    public static void disposeSafe(IDisposable d)
    {
        if (d == null)
        {
            return;
        }
        try
        {
            d.Dispose();
        }
        catch (Exception ex)
        {
            logPrint("error disposing " + d.GetType().Name + ": " + ex.Message, null, false);
        }
    }
}
