/*
 * Fetches the files of the current user's organisation, each with its tags, as an F# async
 * computation built from hand-written closure classes. GetFilesInOrgAsync reads the user's
 * credentials and calls the getAllFilesInOrg stored procedure with retry. BindStoredProcResult4
 * then chains that call's result into ProcessFilesResult. ProcessFilesResult checks the two output
 * parameters, then either returns an empty list or converts the result tables and pairs them with
 * the error code through FilesWithTagsBinder.
 */
using System;
using System.Data.SqlClient;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class FilesWithTagsBinder : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>, AsyncReturn>
    {
        /// <summary>
        /// Runs the table conversion computation and hands the resulting file list to the binder,
        /// which builds the final pair of error code and files.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>, FSharpList<Tabbles_decl.fileAndTags>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Continuation applied to the stored procedure result; it keeps no state, so one shared
    /// Instance is reused.
    /// </summary>
    internal sealed class ProcessFilesResult : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>>
    {
        internal ProcessFilesResult()
        {
        }

        public override FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> Invoke(sqlServerInterop.storedProcResult l)
        {
            // pickUnico picks the one output parameter matching each key, and its value is unboxed
            // as an int.
            int noAuth = (int)ListUtils.pickUnico<SqlParameter>(NoAuthParamKey.Instance, l.outParams).Value;
            int err = (int)ListUtils.pickUnico<SqlParameter>(ErrorParamKey.Instance, l.outParams).Value;

            // Authorisation is checked before the error code, so failIfNoAuth sees every result
            // whatever @error holds.
            Misc.failIfNoAuth(noAuth);

            // Error code 1 skips table parsing and yields (1, empty list). Any other code, 0
            // included, still parses the tables and is returned next to them.
            if (err == 1)
            {
                return AsyncPrimitives.MakeAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>(
                    new EmptyFilesResult(Tuple.Create(err, FSharpList<Tabbles_decl.fileAndTags>.Empty)));
            }
            else
                return
                    AsyncPrimitives.MakeAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>(
                        new FilesWithTagsBinder(
                            sqlServerInterop.filesAndTagsOfDataTables(l.tables),
                            new ErrorAndFilesReturner(err)));
        }

        internal static readonly ProcessFilesResult Instance = new ProcessFilesResult();
    }

    /// <summary>
    /// Generic bind step: when started, it runs the stored procedure call and passes its result to
    /// the binder, which here is ProcessFilesResult.
    /// </summary>
    internal sealed class BindStoredProcResult4 : FSharpFunc<AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>, AsyncReturn>
    {
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>> binder;

        internal BindStoredProcResult4(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>, sqlServerInterop.storedProcResult>(ctxt, computation, binder);
        }
    }

    internal sealed class GetFilesInOrgAsync : FSharpFunc<Unit, FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>>
    {
        internal GetFilesInOrgAsync()
        {
        }

        public override FSharpAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>> Invoke(Unit unitVar)
        {
            // Credentials are read when Invoke is called, not when the returned async later runs.
            Tabbles_decl.userData ud = Misc.getUid();

            // Four parameters: user name and password as inputs, then @noAuth and @error as
            // outputs starting at 0, which ProcessFilesResult reads back by key.
            FSharpList<sqlServerInterop.param> parameters =

                FSharpList<sqlServerInterop.param>.Cons(

                    sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@uname", ud.udUserName)),
                    FSharpList<sqlServerInterop.param>.Cons(

                        sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwd", ud.udPassword)),
                        FSharpList<sqlServerInterop.param>.Cons(

                            sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", 0)),
                            FSharpList<sqlServerInterop.param>.Cons(
                                
                                sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@error", 0)),
                                FSharpList<sqlServerInterop.param>.Empty))));


            // The retrying procedure call is wrapped together with the shared ProcessFilesResult
            // continuation into one async.
            return
                AsyncPrimitives.MakeAsync<Tuple<int, FSharpList<Tabbles_decl.fileAndTags>>>(
                    new BindStoredProcResult4(

                        sqlServerInterop.execStoredProcWithRetryDebugInfo(
                            null,null,"",
                            "getAllFilesInOrg",
                            parameters),

                        ProcessFilesResult.Instance));
        }

        /// <summary>
        /// GetFilesInOrgAsync keeps no state, so this single instance serves every call.
        /// </summary>
        internal static readonly GetFilesInOrgAsync Instance = new GetFilesInOrgAsync();
    }
}
