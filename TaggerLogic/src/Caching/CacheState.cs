/*
 * Static shared state: optional cached ticks and a revision counter.
 */
namespace Caching
{
    static class CacheState
    {
internal static Microsoft.FSharp.Core.FSharpOption<long> CachedTicks;
internal static int Revision;
static CacheState()
{
// Null is FSharpOption's None, so no ticks start cached.
CachedTicks = null;
}
    }
}
