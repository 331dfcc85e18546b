using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The member of Misc0 that the stored-procedure steps of sqlServerInterop use and no other file
/// holds.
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
}
