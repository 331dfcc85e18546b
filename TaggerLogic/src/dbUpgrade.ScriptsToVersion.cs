/// <summary>
/// Each access reads Caching.StringListCache.ListsByKey afresh. This class stores no copy, so the
/// table holds whatever that cache holds.
/// </summary>
public static class dbUpgrade
{
    /// <summary>  Structure:
    /// matricola1 : 2 = ['SQL FILE 1']  ->  Ho già applicato fino alla matricola 1. Lo SQL da applicare andrà alla 2
    /// matricola2 : 3 = SQL FILE2 ['SQL FILE 3'] ->  Il mio db attuale ha la matricola 2. Da applicare la matricola 3, e in seguito la 4
    /// matricola3 : 4 = SQL FILE3 [] ->  Il mio db attuale ha la matricola 3. Non ci sono più matricole da applicare. Un utente col db alla matricola 2 è ampiamente supportato
    /// </summary>
    public static System.Collections.Concurrent.ConcurrentDictionary<int, Microsoft.FSharp.Collections.FSharpList<string>> gScriptsToVersion => Caching.StringListCache.ListsByKey;
}
