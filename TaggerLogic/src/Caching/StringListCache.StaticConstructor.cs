using System.Collections.Concurrent;
using Microsoft.FSharp.Collections;

namespace Caching
{
    internal static partial class StringListCache
    {
        /// <summary>
        /// Runs once before first access, so ListsByKey is never null; it starts empty at
        /// revision 0.
        /// </summary>
        static StringListCache()
        {
            ListsByKey = new ConcurrentDictionary<int, FSharpList<string>>();
            Revision = 0;
        }
    }
}
