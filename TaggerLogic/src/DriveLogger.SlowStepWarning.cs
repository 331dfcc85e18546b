using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Members of DriveLogger that no file of the module held, written from their callers.
/// </summary>
public static partial class DriveLogger
{
    /// <summary>
    /// Runs f and returns its result; when it took more than two seconds (a slow or detached
    /// drive), the log says which step was slow.
    /// </summary>
    public static a warnIfTakesTooLong<a>(FSharpFunc<Unit, a> f)
    {
        Stopwatch sw = Stopwatch.StartNew();
        a res = f.Invoke(null);
        if (sw.Elapsed.TotalSeconds > 2.0)
        {
            myLog.logPrint("warning: " + f.GetType().Name + " took " + sw.Elapsed.TotalSeconds + " seconds", null, false);
        }
        return res;
    }

    internal sealed partial class ConnectedDrivesThunk
    {
        public override FSharpList<string> Invoke(Unit unitVar0)
        {
            return ListModule.OfSeq(gConnectedDrives.Keys);
        }
    }
}
