using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace RuntimeModule
{
    /// <summary>
    /// The async builder's steps as plain functions, for the code written in that style (issue 9).
    /// </summary>
    public static class Module1
    {
        public static FSharpAsync<U> bind<T, U>(FSharpAsync<T> computation, FSharpFunc<T, FSharpAsync<U>> binder)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(computation, binder);
        }

        public static FSharpAsync<T> delay<T>(Func<FSharpAsync<T>> f)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => f()));
        }

        public static FSharpAsync<Unit> zero()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// Runs body on each element, one after the other.
        /// </summary>
        public static FSharpAsync<Unit> async_for_each<T>(IEnumerable<T> source, FSharpFunc<T, FSharpAsync<Unit>> body)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For(source, body);
        }
    }
}
