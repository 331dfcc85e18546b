/*
 * Async step that, when activated, runs computation and passes its unit result to binder via
 * AsyncPrimitives.Bind, continuing in the same activation context that Invoke receives.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    [Serializable]
    internal sealed class TailBindStep : FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal TailBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // binder is invoked only after computation completes normally; an exception or
            // cancellation there skips it.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
