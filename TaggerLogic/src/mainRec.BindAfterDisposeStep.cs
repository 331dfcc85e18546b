/*
 * Async step that, when activated, runs computation and feeds its unit result to binder in the
 * same activation context. AfterFilePanelStep builds it to run disp before the search-prefill
 * step.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    [Serializable]
    internal sealed class BindAfterDisposeStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindAfterDisposeStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // binder is called only after computation completes normally; an exception or
            // cancellation skips it.
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
