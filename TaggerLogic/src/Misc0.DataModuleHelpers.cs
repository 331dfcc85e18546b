using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The members of Misc0 that the data modules use and no other file holds.
/// </summary>
public static partial class Misc0
{
    /// <summary>
    /// tryFinallyDisp for a plain function: f runs when the async starts, and the result or the
    /// exception is handed on as tryFinallyDisp hands on those of a computation.
    /// </summary>
    public static FSharpAsync<a> tryFinallyDispNotAsync<a>(FSharpFunc<Unit, a> f)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return tryFinallyDisp<a>(builder.Delay(FSharpFunc<Unit, FSharpAsync<a>>.FromConverter(unitVar => builder.Return(f.Invoke(null)))));
    }

    /// <summary>The string with its first letter in upper case, such as "C:\x" for "c:\x".</summary>
    public static string firstLetterToUpper(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return s;
        }
        return char.ToUpper(s[0]) + s.Substring(1);
    }
}
