/*
 * Builds two F# async workflows that call SQL Server stored procedures through sqlServerInterop,
 * passing the caller's credentials from Misc.getUid and a table-valued parameter filled from the
 * input list. Each workflow is wrapped in Delay, so the credentials are read and the parameter
 * list is built only when the async runs, not when the method is called. After the procedure
 * returns, the "@noAuth" output parameter is checked with Misc.failIfNoAuth before any result
 * table is read. One workflow deactivates users and maps an error code to result cases, and the
 * other turns the returned tables into tag information for files.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    public static Microsoft.FSharp.Control.FSharpAsync<resultDeactivateForUsers> deactivateTabblesForUsers(Microsoft.FSharp.Collections.FSharpList<string> usernames)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(
            FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<resultDeactivateForUsers>>.FromConverter(unitVar =>
            {
                // The credentials are fetched inside the delayed body, so each run of the returned
                // async uses the identity that is current at that moment.
                var uid = Misc.getUid();
                var parameters =
                    Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                        sqlServerInterop.param.NewParTable(
                            new sqlServerInterop.paramTable("@users",
                                FSharpFunc<DataTable, Unit>.FromConverter(dt =>
                                {
                                    // Columns are added before any row, and each row supplies only
                                    // the username as its single value. An empty usernames list
                                    // sends a table that has columns but no rows.
                                    sqlServerInterop.datatableAddColumnsForDeactivateForUsers(dt);
                                    Microsoft.FSharp.Collections.FSharpList<string> xLoop = usernames;
                                    while (!xLoop.IsEmpty)
                                    {
                                        var x = xLoop.Head;
                                        dt.Rows.Add(x);
                                        xLoop = xLoop.Tail;
                                    }
                                    // The null stands for F# unit, which is the return type this
                                    // converter needs.
                                    return null;
                                }))),
                        Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                            sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@uname", uid.udUserName)),
                            Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                                sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", uid.udPassword)),
                                Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                                    sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", (object) 0)),
                                    Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                                        sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@error", (object) 0)),
                                        Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Empty)))));
                // The debug text is empty here, and the outputs "@noAuth" and "@error" both start
                // at 0. They are read back from l.outParams by name once the procedure completes.
                return builder.Bind(
                    sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, "",
                        "deactivateTabblesForUsersSubordinate", parameters),
                    FSharpFunc<sqlServerInterop.storedProcResult, Microsoft.FSharp.Control.FSharpAsync<resultDeactivateForUsers>>.FromConverter(l =>
                    {
                        // pickUnico selects the one output parameter whose name matches. The cast
                        // to int below depends on the procedure storing an int in it.
                        var noAuthOut =
                            ListUtils.pickUnico(FSharpFunc<SqlParameter, bool>.FromConverter(pa => { return pa.ParameterName.Equals("@noAuth"); }), l.outParams);
                        var errOut =
                            ListUtils.pickUnico(FSharpFunc<SqlParameter, bool>.FromConverter(pa => { return pa.ParameterName.Equals("@error"); }), l.outParams);
                        // The auth check runs before the error code is examined, so a failed
                        // authentication takes precedence over the supervisor and organization
                        // errors.
                        Misc.failIfNoAuth((int) noAuthOut.Value);
                        var errV = ((int) errOut.Value);
                        // A value of 1 gives RdfYouAreNotSupervisor and 2 gives
                        // RdfSomeUserIsNotInYourOrganiz. A value of 0, or any other value, falls
                        // through to reading the tables.
                        if (errV == 1)
                        {
                            return builder.Return(resultDeactivateForUsers.RdfYouAreNotSupervisor);
                        }

                        if (errV == 2)
                        {
                            return builder.Return(resultDeactivateForUsers.RdfSomeUserIsNotInYourOrganiz);
                        }

                        // The conversion of the tables is itself an async, so it is bound rather
                        // than called directly, and its list becomes the RdfOk payload.
                        return builder.Bind(
                            sqlServerInterop.winusernameEtcOfDataTables(l.tables),
                            FSharpFunc<Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.winusernameNameAndActKey>,
                                Microsoft.FSharp.Control.FSharpAsync<resultDeactivateForUsers>>.FromConverter(x =>
                            {
                                return builder.Return(resultDeactivateForUsers.NewRdfOk(x));
                            }));
                    }));
            }));
    }

    public static Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Misc.logicalFileWithTagInfo>> filesAreTaggedForUser(
        Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> files)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(
            FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Misc.logicalFileWithTagInfo>>>.FromConverter(unitVar =>
            {
                var uid = Misc.getUid();
                var parameters =
                    Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                        sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@uname", uid.udUserName)),
                        Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                            sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", uid.udPassword)),
                            Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                                sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", (object) 0)),
                                Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Cons(
                                    sqlServerInterop.param.NewParTable(
                                        new sqlServerInterop.paramTable("@files",
                                            FSharpFunc<DataTable, Unit>.FromConverter(dt =>
                                            {
                                                // Each file becomes one row through
                                                // objArrOfLogicalFile, so that array has to line up
                                                // with the columns added by
                                                // datatableAddColumnsForLogicalFile.
                                                sqlServerInterop.datatableAddColumnsForLogicalFile(dt);
                                                Microsoft.FSharp.Collections.FSharpList<Tabbles_decl.fileInDbFormat> xLoop = files;
                                                while (!xLoop.IsEmpty)
                                                {
                                                    var x = xLoop.Head;
                                                    dt.Rows.Add(sqlServerInterop.objArrOfLogicalFile(x));
                                                    xLoop = xLoop.Tail;
                                                }
                                                return null;
                                            }))),
                                    Microsoft.FSharp.Collections.FSharpList<sqlServerInterop.param>.Empty))));
                // The debug text is built from the path of every file before the call runs and is
                // passed to execStoredProcWithRetryDebugInfo. A long file list therefore produces
                // a correspondingly long string.
                var dbgInfo = "files checked = " + (ListUtils.string_of_list(files,
                    FSharpFunc<Tabbles_decl.fileInDbFormat, string>.FromConverter(fi => fi.fiPath)));
                return builder.Bind(
                    sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, dbgInfo,
                        "filesAreTaggedForUser", parameters),
                    FSharpFunc<sqlServerInterop.storedProcResult,
                        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Misc.logicalFileWithTagInfo>>>.FromConverter(l =>
                    {
                        var noAuthOut =
                            ListUtils.pickUnico(FSharpFunc<SqlParameter, bool>.FromConverter(pa => { return pa.ParameterName.Equals("@noAuth"); }), l.outParams);
                        // This is the only status check in this workflow, and it happens before
                        // the result tables are converted.
                        Misc.failIfNoAuth((int) noAuthOut.Value);
                        // The bound continuation returns x unchanged, so the result is exactly the
                        // list that logicalFilesWithTagInfoOfDataTables produces.
                        return builder.Bind(
                            sqlServerInterop.logicalFilesWithTagInfoOfDataTables(l.tables),
                            FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Misc.logicalFileWithTagInfo>,
                                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<Misc.logicalFileWithTagInfo>>>.FromConverter(
                                x => builder.Return(x)));
                    }));
            }));
    }
}
