/*
 * Deletes a list of cts from the database by calling the stored procedure deleteCtsNoChildren,
 * then hands the procedure's result to a follow-up handler. The constructor captures the cts, the
 * deletion reason and the recalculation callback, and Invoke uses all three to build the call and
 * its continuation.
 */
using System;
using System.Data;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static Tabbles_decl;
using static sqlServerInterop;

public static partial class MiscAfterDb {
    public static partial class purgeCts {
        [Serializable]
        internal sealed class PurgeCtsStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks;
            public whyAreWeDeletingTheCtFromTheDb why;
            public FSharpList<ctInDbFormat> cts;

            [System.Diagnostics.DebuggerNonUserCode]
            internal PurgeCtsStep(Misc.recalculateSuggestedAndUpdateAks recalculateSuggestedAndUpdateAks, whyAreWeDeletingTheCtFromTheDb why, FSharpList<ctInDbFormat> cts) {
                this.recalculateSuggestedAndUpdateAks = recalculateSuggestedAndUpdateAks;
                this.why = why;
                this.cts = cts;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // Credentials are read on each Invoke, so the call uses whichever user is current
                // at that moment, not when the step was built.
                var ud = Misc.getUid();
                FSharpFunc<DataTable, Unit> fillTable = new AddCtRowsToTable(cts);
                // Parameter list: user name, password, an output @noAuth starting at 0, and the
                // @ct table whose rows AddCtRowsToTable fills from cts.
                var parameters = FSharpList<param>.Cons(param.NewParScalar(new paramScalar("@uname", ud.udUserName)), FSharpList<param>.Cons(param.NewParScalar(new paramScalar("@pwd", ud.udPassword)), FSharpList<param>.Cons(param.NewParScalarOut(new paramScalar("@noAuth", 0)), FSharpList<param>.Cons(param.NewParTable(new paramTable("@ct", fillTable)), FSharpList<param>.Empty))));
                FSharpAsync<storedProcResult> procResult = sqlServerInterop.execStoredProcWithRetryDebugInfo(
                    null,
                    null,
                    "", "deleteCtsNoChildren", parameters
                );
                FSharpFunc<storedProcResult, FSharpAsync<Unit>> handleResult = new HandleTagsResult(recalculateSuggestedAndUpdateAks, why, cts);
                // The returned async passes the procedure result to HandleTagsResult.
                return AsyncPrimitives.MakeAsync<Unit>(new BindTagsResultAsync(procResult, handleResult));
            }
        }
    }
}
