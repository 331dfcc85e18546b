/*
 * Runs the stored computation and then its binder through AsyncPrimitives.Bind, continuing in the
 * activation context passed to Invoke.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class mainRec
{
    internal sealed partial class AddressBarBindStep : FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }
}
