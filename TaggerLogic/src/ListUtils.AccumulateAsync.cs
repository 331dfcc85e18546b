using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class ListUtils
{
    /// <summary>
    /// Folds the list from its head with a step that is a computation: each element and the state
    /// so far give the next state.
    /// </summary>
    public static FSharpAsync<s> accumulateAsync<a, s>(FSharpList<a> l, FSharpFunc<a, FSharpFunc<s, FSharpAsync<s>>> f, s state)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        if (l.IsEmpty)
        {
            return builder.Return(state);
        }
        return builder.Bind(FSharpFunc<a, s>.InvokeFast(f, l.Head, state), FSharpFunc<s, FSharpAsync<s>>.FromConverter(next => accumulateAsync(l.Tail, f, next)));
    }
}
