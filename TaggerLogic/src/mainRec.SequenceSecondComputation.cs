/*
 * Provides two small closures that run one unit async after another. SequenceAsyncSecondStep binds
 * computation1 to part2 under the caller's activation context. ContinueWithSecondComputation is a
 * part2 that ignores the unit result and returns a stored computation, so together they run the
 * first async to completion and then the second.
 */
using System;

using System.Data.Linq;

using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;


using static Tabbles_decl;
using Db;


using static Misc;
using TaggerLibCSharp;




using  Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

using static Misc.QuickOpenDisableDropDownMenu;

public static partial class mainRec {

[Serializable]
 internal sealed class ContinueWithSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpAsync<Unit> computation2;
    internal ContinueWithSecondComputation(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
    }
    /// <summary>
    /// The unit input is discarded, and the same computation2 instance is returned on every call.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return computation2;
    }
}

[Serializable]  


internal sealed class SequenceAsyncSecondStep : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {




    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]






internal readonly FSharpAsync<Unit>
    computation1;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequenceAsyncSecondStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
    }

    /// <summary>
    /// AsyncPrimitives.Bind starts computation1 with ctxt and calls part2 with its unit result only
    /// after computation1 has completed.
    /// </summary>
    public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
}
}
