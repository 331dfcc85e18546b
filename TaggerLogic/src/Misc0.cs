using System;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Helpers that the other modules wrap their asynchronous jobs in.
/// </summary>
public static partial class Misc0
{
    /// <summary>
    /// Runs the computation and then, whether it ended normally or by an exception, goes back to
    /// the dispatcher thread; the result is returned, or the exception raised again, there. A job
    /// that switched to the background for its I/O thus always ends on the UI thread.
    /// </summary>
    public static FSharpAsync<a> tryFinallyDisp<a>(FSharpAsync<a> computation)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Bind(FSharpAsync.Catch(computation), FSharpFunc<FSharpChoice<a, Exception>, FSharpAsync<a>>.FromConverter(result =>
            builder.Bind(Tabbles_decl.disp(), FSharpFunc<Unit, FSharpAsync<a>>.FromConverter(unitVar =>
            {
                FSharpChoice<a, Exception>.Choice2Of2 error = result as FSharpChoice<a, Exception>.Choice2Of2;
                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error.Item).Throw();
                }
                return builder.Return(((FSharpChoice<a, Exception>.Choice1Of2)result).Item);
            }))));
    }
}
