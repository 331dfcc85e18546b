/*
 * A binder that ignores its unit argument and returns the stored async, the same instance on every
 * call. PrefillSearchTextStep uses it so the delayed ShowPanelStep runs after the search-text
 * step.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    [Serializable]
    internal sealed class ReturnStoredComputationAfterShow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnStoredComputationAfterShow(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}
