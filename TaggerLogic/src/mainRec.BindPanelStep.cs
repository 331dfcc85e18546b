/*
 * Async step that runs a computation yielding an optional (file panel, created flag) pair and
 * hands that option to binder through AsyncPrimitives.Bind. LoadTabbleStep builds it from
 * createNewFilePanelOrReuse and an AfterFilePanelStep, so the panel result flows straight into the
 * next stage.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using TaggerLibCSharp;

public static partial class mainRec
{
    [Serializable]
    internal sealed class BindPanelStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>> binder;

        [DebuggerNonUserCode]
        internal BindPanelStep(FSharpAsync<FSharpOption<Tuple<wnd_file_panel, bool>>> computation, FSharpFunc<FSharpOption<Tuple<wnd_file_panel, bool>>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
