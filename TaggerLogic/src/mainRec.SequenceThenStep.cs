/*
 * Async step that runs computation1 and then part2 with its unit result, through
 * AsyncPrimitives.Bind. ShowPanelStep builds it with the show-or-restore computation first and a
 * ReturnStoredComputation2 second. That second step wraps the delayed OpenTabbleStep, so the
 * tabble refresh starts only after the first computation finishes.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    [Serializable]
    internal sealed class SequenceThenStep : FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal SequenceThenStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // An exception or cancellation in computation1 skips part2 entirely.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }
}
