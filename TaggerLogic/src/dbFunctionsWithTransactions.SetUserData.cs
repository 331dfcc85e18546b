/*
 * Calls the "setUserData" stored procedure asynchronously for a batch of usernames and turns its
 * output parameters into a resultSetUserDataInBatch. The procedure receives permission flags,
 * group lists, an optional new password or password hash, a new user name and a new activation
 * key. SetUserDataComputation is invoked with unit: it reads the caller's credentials, builds the
 * parameter list from table fillers, scalar inputs and output parameters, and binds the
 * procedure's async result to StoredProcResultMapper through BindSetUserDataResult. The mapper
 * finds output parameters by name with the matcher classes, passes @noAuth to Misc.failIfNoAuth,
 * and chooses one result case from @error. Each *ResultAsync class only completes the async with
 * the case the mapper has already chosen, so parameter names in the list and in the matchers must
 * stay in step.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

public static partial class dbFunctionsWithTransactions
{
    internal sealed partial class UsernameTableFiller : FSharpFunc<DataTable, Unit>
    {
        public override Unit Invoke(DataTable dt)
        {
            dt.Columns.Add("string", typeof(string));
            // A list such as ["ann", "bob"] gives two rows, "ann" first, because FSharpList
            // enumerates from head to tail.
            foreach (string username in usernames)
            {
                dt.Rows.Add(new object[] { username });
            }
            // F# represents unit as null at run time, so null is the unit result here.
            return null;
        }
    }

    [Serializable]
    internal sealed partial class AdminGroupTableFiller<a> : FSharpFunc<DataTable, Unit>
    {
        public IEnumerable<a> groupsToAddAsAdmin;
        [System.Diagnostics.DebuggerNonUserCode]
        internal AdminGroupTableFiller(IEnumerable<a> groupsToAddAsAdmin)
        {
            this.groupsToAddAsAdmin = groupsToAddAsAdmin;
        }
    }

    [Serializable]
    internal sealed partial class MemberGroupTableFiller<b> : FSharpFunc<DataTable, Unit>
    {
        public IEnumerable<b> groupsToAddAsMember;
        [System.Diagnostics.DebuggerNonUserCode]
        internal MemberGroupTableFiller(IEnumerable<b> groupsToAddAsMember)
        {
            this.groupsToAddAsMember = groupsToAddAsMember;
        }
    }

    [Serializable]
    internal sealed partial class RemovedGroupTableFiller<c> : FSharpFunc<DataTable, Unit>
    {
        public IEnumerable<c> groupsToRemove;
        [System.Diagnostics.DebuggerNonUserCode]
        internal RemovedGroupTableFiller(IEnumerable<c> groupsToRemove)
        {
            this.groupsToRemove = groupsToRemove;
        }
    }

    [Serializable]
    internal sealed class NoAuthParamMatcher2 : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@noAuth");

        /// <summary>
        /// Holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly NoAuthParamMatcher2 NoAuthFilter = new NoAuthParamMatcher2();
    }

    [Serializable]
    internal sealed class ErrorParamMatcher2 : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@error");

        internal static readonly ErrorParamMatcher2 ErrorFilter = new ErrorParamMatcher2();
    }

    [Serializable]
    internal sealed class ErrorInfo1ParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@errorInfo1");

        internal static readonly ErrorInfo1ParamMatcher ErrorInfo1Filter = new ErrorInfo1ParamMatcher();
    }

    [Serializable]
    internal sealed class ErrorActivateParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@errorActivate");

        internal static readonly ErrorActivateParamMatcher ErrorActivateFilter = new ErrorActivateParamMatcher();
    }

    /// <summary>
    /// Async body that completes with the value passed to its constructor. The mapper builds it for
    /// error code 1.
    /// </summary>
    [Serializable]
    internal sealed class NotSupervisorResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal NotSupervisorResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        /// <summary>
        /// Ends the async at once by handing the stored value to the success continuation of the
        /// activation. Nothing else runs.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same pattern as NotSupervisorResultAsync. The mapper builds it for error code 2.
    /// </summary>
    [Serializable]
    internal sealed class UserNotInOrganizationResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal UserNotInOrganizationResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes the async with its stored value. The mapper builds it for error code 3.
    /// </summary>
    [Serializable]
    internal sealed class NotGroupAdminResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal NotGroupAdminResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class ActivationKeyUsedResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ActivationKeyUsedResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Completes the async with its stored value. The mapper builds it for error code 5.
    /// </summary>
    [Serializable]
    internal sealed class ActivationKeyErrorResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal ActivationKeyErrorResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }
    [Serializable]
    internal sealed class WindowsUsernameParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@windowsUsernameOfDeactivatedUser");

        internal static readonly WindowsUsernameParamMatcher WindowsUsernameFilter = new WindowsUsernameParamMatcher();
    }

    [Serializable]
    internal sealed class OldActivationKeyParamMatcher : FSharpFunc<SqlParameter, bool>
    {
        public override bool Invoke(SqlParameter pa) => string.Equals(pa.ParameterName, "@oldActivationKeyDeactivated");

        internal static readonly OldActivationKeyParamMatcher OldActivationKeyFilter = new OldActivationKeyParamMatcher();
    }

    /// <summary>
    /// Completes the async with the RsudOk value built in the mapper's final branch.
    /// </summary>
    [Serializable]
    internal sealed class OkResultAsync : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public resultSetUserDataInBatch value;
        [System.Diagnostics.DebuggerNonUserCode]
        internal OkResultAsync(resultSetUserDataInBatch value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncActivation<resultSetUserDataInBatch>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Continuation that runs after the stored procedure returns. It reads the output parameters
    /// from the result by name and chooses exactly one resultSetUserDataInBatch case.
    /// </summary>
    [Serializable]
    internal sealed class StoredProcResultMapper : FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<resultSetUserDataInBatch>>
    {
        public override FSharpAsync<resultSetUserDataInBatch> Invoke(sqlServerInterop.storedProcResult l)
        {
            // pickUnico is given a name matcher and the output parameter list, and the matching
            // SqlParameter's Value is read. These casts expect the procedure to have written
            // integers into @noAuth, @error and @errorActivate.
            int noAuth = (int)ListUtils.pickUnico(NoAuthParamMatcher2.NoAuthFilter, l.outParams).Value;
            int error = (int)ListUtils.pickUnico(ErrorParamMatcher2.ErrorFilter, l.outParams).Value;
            // Kept as object because @errorInfo1 is a string parameter whose value may not be a
            // string, for example DBNull.
            object errorInfo = ListUtils.pickUnico(ErrorInfo1ParamMatcher.ErrorInfo1Filter, l.outParams).Value;
            int errorActivate = (int)ListUtils.pickUnico(ErrorActivateParamMatcher.ErrorActivateFilter, l.outParams).Value;
            // Runs before @error is examined, so the @noAuth outcome is dealt with before any
            // error code is mapped to a result.
            Misc.failIfNoAuth(noAuth);
            resultSetUserDataInBatch rsud;
            // The codes are checked in order 1 to 5. Any other value, including the seeded 0,
            // falls through to the success branch.
            if (error == 1)
            {
                rsud = resultSetUserDataInBatch.RsudYouAreNotSupervisor;
                return AsyncPrimitives.MakeAsync(new NotSupervisorResultAsync(rsud));
            }
            else if (error == 2)
            {
                rsud = resultSetUserDataInBatch.RsudSomeUserIsNotInYourOrganiz;
                return AsyncPrimitives.MakeAsync(new UserNotInOrganizationResultAsync(rsud));
            }
            else if (error == 3)
            {
                rsud = resultSetUserDataInBatch.RsudYouAreNotAdminOfSomeGroup;
                return AsyncPrimitives.MakeAsync(new NotGroupAdminResultAsync(rsud));
            }
            else if (error == 4)
            {
                string tmp;
                // If @errorInfo1 holds a string such as "someone" it is used as it is. For DBNull
                // or any non-string value the text becomes "n.a.".
                string errorInfo1 = errorInfo is string str ? str : "n.a.";
                tmp = errorInfo1;
                rsud = resultSetUserDataInBatch.NewRsudActivationKeyAlreadyUsedByAnotherTabblesUser(tmp);
                return AsyncPrimitives.MakeAsync(new ActivationKeyUsedResultAsync(rsud));
            }
            else if (error == 5)
            {
                rsud = resultSetUserDataInBatch.RsudActivationKeyErrorAuthentication;
                return AsyncPrimitives.MakeAsync(new ActivationKeyErrorResultAsync(rsud));
            }
            else
            {
                // Only on success are these two outputs read. Each is turned into a string option
                // by sqlServerInterop.stringOptionOfObj.
                object errorInfo1 = ListUtils.pickUnico(WindowsUsernameParamMatcher.WindowsUsernameFilter, l.outParams).Value;
                object errorInfo2 = ListUtils.pickUnico(OldActivationKeyParamMatcher.OldActivationKeyFilter, l.outParams).Value;
                var windowsUsernameOfDeactivatedUser = sqlServerInterop.stringOptionOfObj(errorInfo1);
                // rsudOk takes the old activation key option first and the Windows username option
                // second, the reverse of the order they are read above.
                rsud = resultSetUserDataInBatch.NewRsudOk(new rsudOk(sqlServerInterop.stringOptionOfObj(errorInfo2), windowsUsernameOfDeactivatedUser));
                return AsyncPrimitives.MakeAsync(new OkResultAsync(rsud));
            }
        }

        /// <summary>
        /// Stateless singleton, passed as the binder for every call.
        /// </summary>
        internal static readonly StoredProcResultMapper Instance = new StoredProcResultMapper();
    }

    /// <summary>
    /// Async body that chains the stored procedure call to the mapper. When the returned async
    /// runs, it runs the computation and passes its storedProcResult to the binder.
    /// </summary>
    [Serializable]
    internal sealed class BindSetUserDataResult : FSharpFunc<AsyncActivation<resultSetUserDataInBatch>, AsyncReturn>
    {
        /// <summary>
        /// Async that yields the stored procedure's result.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<sqlServerInterop.storedProcResult> computation;
        /// <summary>
        /// Function that turns that result into the final async, which is
        /// StoredProcResultMapper.Instance in this file.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<resultSetUserDataInBatch>> binder;
        [System.Diagnostics.DebuggerNonUserCode]
        internal BindSetUserDataResult(FSharpAsync<sqlServerInterop.storedProcResult> computation, FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<resultSetUserDataInBatch>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
        /// <summary>
        /// AsyncPrimitives.Bind sends the computation's result to the binder and continues with the
        /// async the binder returns, under the same activation context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<resultSetUserDataInBatch> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Deferred builder for the whole operation. Its Invoke builds the parameter list and the async
    /// pipeline. The type parameters a, b and c are only the element types of the three group
    /// sequences, passed on to their fillers.
    /// </summary>
    [Serializable]
    internal sealed class SetUserDataComputation<a, b, c> : FSharpFunc<Unit, FSharpAsync<resultSetUserDataInBatch>>
    {
        public FSharpList<string> usernames;
        /// <summary>
        /// Each of its nine members is passed through GetOptionalFlagState before it becomes a
        /// scalar parameter.
        /// </summary>
        public flagsSetUserData flags;
        public IEnumerable<a> groupsToAddAsAdmin;
        public IEnumerable<b> groupsToAddAsMember;
        public IEnumerable<c> groupsToRemove;
        /// <summary>
        /// Options left unset reach the procedure as values produced by Misc.dbnullOfOption rather
        /// than being omitted.
        /// </summary>
        public FSharpOption<string> newPwd;
        /// <summary>
        /// Passed to paramScalarBinary as the option itself, not through Misc.dbnullOfOption like
        /// the other optional inputs.
        /// </summary>
        public FSharpOption<byte[]> newPwdAlreadyHashed;
        public FSharpOption<string> newUserNameEmail;
        public FSharpOption<string> newActivationKey;
        [System.Diagnostics.DebuggerNonUserCode]
        internal SetUserDataComputation(FSharpList<string> usernames, flagsSetUserData flags, IEnumerable<a> groupsToAddAsAdmin, IEnumerable<b> groupsToAddAsMember, IEnumerable<c> groupsToRemove, FSharpOption<string> newPwd, FSharpOption<byte[]> newPwdAlreadyHashed, FSharpOption<string> newUserNameEmail, FSharpOption<string> newActivationKey)
        {
            this.usernames = usernames;
            this.flags = flags;
            this.groupsToAddAsAdmin = groupsToAddAsAdmin;
            this.groupsToAddAsMember = groupsToAddAsMember;
            this.groupsToRemove = groupsToRemove;
            this.newPwd = newPwd;
            this.newPwdAlreadyHashed = newPwdAlreadyHashed;
            this.newUserNameEmail = newUserNameEmail;
            this.newActivationKey = newActivationKey;
        }
        /// <summary>
        /// Each invocation builds a fresh parameter list and a new async. Nothing from earlier
        /// invocations is reused apart from the shared mapper instance.
        /// </summary>
        public override FSharpAsync<resultSetUserDataInBatch> Invoke(Unit unitVar)
        {
            // The credentials are read when Invoke runs, not when the object is built. They supply
            // @usernameSupervisor and @pwdSupervisor.
            Tabbles_decl.userData d = Misc.getUid();
            FSharpList<sqlServerInterop.param> pars;
            // The fillers only capture their data here. Table rows are produced when a filler is
            // invoked with a DataTable.
            FSharpFunc<System.Data.DataTable, Unit> insertUsernamesTarget = new UsernameTableFiller(usernames);
            FSharpFunc<System.Data.DataTable, Unit> insertGroupsToAddAsAdmin = new AdminGroupTableFiller<a>(groupsToAddAsAdmin);
            FSharpFunc<System.Data.DataTable, Unit> insertGroupsToAddAsMember = new MemberGroupTableFiller<b>(groupsToAddAsMember);
            FSharpFunc<System.Data.DataTable, Unit> insertGroupsToRemove = new RemovedGroupTableFiller<c>(groupsToRemove);
            // Each flag goes to the parameter of its name, isSupervisor after canMoveSharedTags.
            // Unset options are passed through Misc.dbnullOfOption. The output parameters
            // are seeded with 0 or an empty string, and the mapper later finds them by name, so
            // renaming any of them here means changing the matching matcher too.
            pars = FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@usernamesTarget", insertUsernamesTarget)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canCreateTags", (object)GetOptionalFlagState(flags.canCreateTags))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canDeleteTags", (object)GetOptionalFlagState(flags.canDeleteTags))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canRenameTags", (object)GetOptionalFlagState(flags.canRenameTags))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canShareTags", (object)GetOptionalFlagState(flags.canShareTags))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canTagFiles", (object)GetOptionalFlagState(flags.canTagFiles))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canUntagFiles", (object)GetOptionalFlagState(flags.canUntagFiles))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@canMoveSharedTags", (object)GetOptionalFlagState(flags.canMoveSharedTags))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@isSupervisor", (object)GetOptionalFlagState(flags.isSupervisor))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@groupsToAddAsAdmin", insertGroupsToAddAsAdmin)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@groupsToAddAsMember", insertGroupsToAddAsMember)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParTable(new sqlServerInterop.paramTable("@groupsToRemove", insertGroupsToRemove)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@newPwd", Misc.dbnullOfOption(newPwd))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarBinary(new sqlServerInterop.paramScalarBinary("@newPasswordHash", newPwdAlreadyHashed)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@newUserName", Misc.dbnullOfOption(newUserNameEmail))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@newActivationKey", Misc.dbnullOfOption(newActivationKey))), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@usernameSupervisor", d.udUserName)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalar(new sqlServerInterop.paramScalar("@pwdSupervisor", d.udPassword)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@noAuth", (object)0)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@error", (object)0)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@errorActivate", (object)0)), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@errorInfo1", "")), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@errorInfo2", "")), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@windowsUsernameOfDeactivatedUser", "")), FSharpList<sqlServerInterop.param>.Cons(sqlServerInterop.param.NewParScalarOut(new sqlServerInterop.paramScalar("@oldActivationKeyDeactivated", "")), FSharpList<sqlServerInterop.param>.Empty)))))))))))))))))))))))));

            // Builds the async call to "setUserData" with the list above. The procedure name must
            // match the database.
            FSharpAsync<sqlServerInterop.storedProcResult> computation = sqlServerInterop.execStoredProcWithRetryDebugInfo(null, null, "", "setUserData", pars);
            // The mapper reads @noAuth, @error, @errorInfo1 and @errorActivate, plus
            // @windowsUsernameOfDeactivatedUser and @oldActivationKeyDeactivated on success.
            FSharpFunc<sqlServerInterop.storedProcResult, FSharpAsync<resultSetUserDataInBatch>> binder = StoredProcResultMapper.Instance;
            // Wraps the bind as an FSharpAsync, so mapping the outputs into a result only happens
            // when the returned async runs and the call completes.
            return AsyncPrimitives.MakeAsync(new BindSetUserDataResult(computation, binder));
        }
    }
}
