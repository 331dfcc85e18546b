/*
 * Creates a user through an asynchronous step that yields an (error, not-supervisor, new id)
 * triple and records the new id against the user's old id in a shared dictionary. It then writes
 * the user's permission flags and password hash in one batch call, and throws if that call reports
 * failure. The types are F# function objects chained with AsyncPrimitives.Bind:
 * CreateUserIdMapping hands the triple to StoreIdMapping, which delays MapNewUserId. MapNewUserId
 * sequences into BuildUserFlags, which binds LoadPasswordHash into SetUserPasswordHash, whose
 * result CheckUserDataResult inspects. A creation error is logged but does not stop the flag
 * update.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Db4;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Tabbles_decl;

public static partial class MiscAfterDb
{
    internal sealed partial class LoadPasswordHash : FSharpFunc<Unit, FSharpAsync<Binary>>
    {
        /// <summary>
        /// Chooses where the hash comes from. When User's name equals uid.udUserName, it is fetched
        /// through sqlServerInterop.ccr_toDel with a PasswordHashStart built from uid. Otherwise
        /// User.pwdHash is wrapped with MakeAsync in a BinarySuccessActivationB, with no call to
        /// sqlServerInterop.
        /// </summary>
        public override FSharpAsync<Binary> Invoke(Unit unitVar)
        {
            // The static string.Equals compares ordinally and case-sensitively, and two null names
            // count as equal.
            if (string.Equals(User.name, uid.udUserName))
            {
                return sqlServerInterop.ccr_toDel<Binary>(new PasswordHashStart(uid));
            }
            var pwdHash = User.pwdHash; // original user password hash
            return AsyncPrimitives.MakeAsync<Binary>(new BinarySuccessActivationB(pwdHash));
        }
    }

    /// <summary>
    /// Stateless step that finishes with unit and does nothing; used as the tail after a successful
    /// batch update.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal EmptyAsync()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The class has no fields, so this one shared object serves every use.
        /// </summary>
        internal static readonly EmptyAsync Instance = new EmptyAsync();
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns the async given at construction, so
    /// an already-built computation can follow another one in a Bind.
    /// </summary>
    [Serializable]
    internal sealed class YieldComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal YieldComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1 and, when it succeeds, calls part2 with unit and continues with the async
    /// it returns. ctxt carries the caller's continuations, so exceptions and cancellation pass
    /// through Bind.
    /// </summary>
    [Serializable]
    internal sealed class SequenceThen : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceThen(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Checks the outcome of the batch user update for one user.
    /// </summary>
    [Serializable]
    internal sealed class CheckUserDataResult : FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>>
    {
        public user2 user;

        internal CheckUserDataResult(user2 user)
        {
            this.user = user;
        }

        public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultSetUserDataInBatch res)
        {
            // Tag 0 is the only case accepted. Any other case aborts the whole chain with an
            // exception that carries the full result and the user's name.
            if (res.Tag != 0)
            {
                throw new SetUserDataFailed(res, user.name);
            }
            // On success, a Zero followed by a delayed empty step: the async completes with unit
            // and has no further effect.
            FSharpAsync<Unit> checkResult = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<Unit> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(EmptyAsync.Instance);
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new YieldComputation(rest);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceThen(checkResult, part2));
        }
    }

    /// <summary>
    /// Waits for the batch update's result and passes it to binder, which in SetUserPasswordHash is
    /// CheckUserDataResult.
    /// </summary>
    [Serializable]
    internal sealed class BindUserDataResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation;
        public FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder;

        internal BindUserDataResult(FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation, FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultSetUserDataInBatch>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Receives the password hash chosen by LoadPasswordHash and writes it, together with the flags
    /// built in BuildUserFlags, for this single user.
    /// </summary>
    [Serializable]
    internal sealed class SetUserPasswordHash : FSharpFunc<Binary, FSharpAsync<Unit>>
    {
        public user2 user;
        public dbFunctionsWithTransactions.flagsSetUserData flags;

        internal SetUserPasswordHash(user2 user, dbFunctionsWithTransactions.flagsSetUserData flags)
        {
            this.user = user;
            this.flags = flags;
        }

        public override FSharpAsync<Unit> Invoke(Binary pwdHash)
        {
            // The name list has exactly one element, so the batch call targets only this user. The
            // hash is sent as Some of its byte array.
            FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> setRes =
                dbFunctionsWithTransactions.dbSetUserDataInBatch<object, object, object>(
                    FSharpList<string>.Cons(user.name, FSharpList<string>.Empty), // user to update
                    flags, // updatable flags
                    FSharpList<object>.Empty,
                    FSharpList<object>.Empty,
                    FSharpList<object>.Empty,
                    null,
                    FSharpOption<byte[]>.Some(pwdHash.ToArray()), // changed password hash
                    null,
                    null);
            // The result is checked before the chain completes, so a failed update surfaces as a
            // SetUserDataFailed exception to whoever runs the chain.
            FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> check = new CheckUserDataResult(user);
            return AsyncPrimitives.MakeAsync<Unit>(new BindUserDataResult(setRes, check));
        }
    }

    /// <summary>
    /// Waits for the password hash and passes it to binder; in BuildUserFlags that binder is
    /// SetUserPasswordHash.
    /// </summary>
    [Serializable]
    internal sealed class BindPasswordHash2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Binary> computation;
        public FSharpFunc<Binary, FSharpAsync<Unit>> binder;

        internal BindPasswordHash2(FSharpAsync<Binary> computation, FSharpFunc<Binary, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Binary>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds the full flag set from the user record, then loads the password hash and writes both.
    /// </summary>
    [Serializable]
    internal sealed class BuildUserFlags : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public user2 user;

        internal BuildUserFlags(userData uid, user2 user)
        {
            this.uid = uid;
            this.user = user;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // update updatable fields (name remains the same)
            FSharpOption<bool> canCreateTags = FSharpOption<bool>.Some(user.can_create_tags);
            FSharpOption<bool> canDeleteTags = FSharpOption<bool>.Some(user.can_delete_tags);
            FSharpOption<bool> canRenameTags = FSharpOption<bool>.Some(user.can_rename_tags);
            FSharpOption<bool> canShareTags = FSharpOption<bool>.Some(user.can_share_tags);
            FSharpOption<bool> canTagFiles = FSharpOption<bool>.Some(user.can_tag_files);
            FSharpOption<bool> canUntagFiles = FSharpOption<bool>.Some(user.can_untag_files);
            FSharpOption<bool> isSuperUser = FSharpOption<bool>.Some(user.is_super_user);
            FSharpOption<bool> canMoveSharedTags;
            // A null can_move_shared_tags is sent as true, so a user without that value is given
            // the permission. Every other flag copies the user's value, and every option is Some,
            // never None.
            if (user.can_move_shared_tags.HasValue)
            {
                canMoveSharedTags = FSharpOption<bool>.Some(user.can_move_shared_tags.Value);
            }
            else
            {
                canMoveSharedTags = FSharpOption<bool>.Some(true);
            }
            var flags = new dbFunctionsWithTransactions.flagsSetUserData(canCreateTags, canDeleteTags, canRenameTags, canShareTags, canTagFiles, canUntagFiles, isSuperUser, canMoveSharedTags);
            // Delay means LoadPasswordHash runs only when this async is started, not when
            // BuildUserFlags is invoked.
            FSharpAsync<Binary> setPwdHashRes = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Binary>(new LoadPasswordHash(uid, user));
            FSharpFunc<Binary, FSharpAsync<Unit>> setUserData = new SetUserPasswordHash(user, flags);
            return AsyncPrimitives.MakeAsync<Unit>(new BindPasswordHash2(setPwdHashRes, setUserData));
        }
    }

    /// <summary>
    /// Returns the stored async for its unit argument; MapNewUserId uses it to run the flag update
    /// after the id mapping.
    /// </summary>
    [Serializable]
    internal sealed class YieldComputationAfter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal YieldComputationAfter(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async that part2 returns; in MapNewUserId this puts the id
    /// mapping before the flag update.
    /// </summary>
    [Serializable]
    internal sealed class SequenceTwoSteps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceTwoSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Records the old-to-new id pair in the shared dictionary, then continues with the flag and
    /// password update.
    /// </summary>
    [Serializable]
    internal sealed class MapNewUserId : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public user2 user;
        public int? newUserId;

        internal MapNewUserId(userData uid, Dictionary<int, int> idNewUserOfIdOldUser, user2 user, int? newUserId)
        {
            this.uid = uid;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.user = user;
            this.newUserId = newUserId;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<Unit> mapping;
            // Without a new id nothing is recorded, but both branches still go on to the flag
            // update.
            if (newUserId.HasValue)
            {
                // remember the id of the added user
                idNewUserOfIdOldUser[user.id] = newUserId.Value;
                mapping = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                mapping = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delayed so that BuildUserFlags reads the user only when this step is reached, after
            // the mapping.
            FSharpAsync<Unit> updateUser = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new BuildUserFlags(uid, user));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new YieldComputationAfter(updateUser);
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceTwoSteps(mapping, part2));
        }
    }

    /// <summary>
    /// Returns the stored async for its unit argument, so a prepared computation can be chained
    /// after a unit step.
    /// </summary>
    [Serializable]
    internal sealed class YieldComputationTail : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal YieldComputationTail(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async that part2 returns for unit, passing ctxt so failures and
    /// cancellation reach the caller.
    /// </summary>
    [Serializable]
    internal sealed class SequenceOptional : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequenceOptional(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class StoreIdMapping : FSharpFunc<Tuple<int, int, int?>, FSharpAsync<Unit>>
    {
        public userData uid;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public user2 user;

        internal StoreIdMapping(userData uid, Dictionary<int, int> idNewUserOfIdOldUser, user2 user)
        {
            this.uid = uid;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.user = user;
        }

        /// <summary>
        /// Gets (error adding the user, not a supervisor, id of the new user) and records the new id
        /// of this user before updating its flags.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<int, int, int?> created)
        {
            // Either nonzero code is only logged. The chain still continues with Item3, so a
            // failed creation can still reach the flag and password update.
            if (created.Item1 != 0 || created.Item2 != 0)
            {
                myLog.logPrint("user not created: " + user.id + " error " + created.Item1 + " not supervisor " + created.Item2, null, false);
            }
            // Delayed so that the dictionary write in MapNewUserId happens only when the returned
            // async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MapNewUserId(uid, idNewUserOfIdOldUser, user, created.Item3));
        }
    }

    /// <summary>
    /// Waits for the creation triple and passes it to binder, which in CreateUserIdMapping is
    /// StoreIdMapping.
    /// </summary>
    [Serializable]
    internal sealed class BindIdTuple : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Tuple<int, int, int?>> computation;
        public FSharpFunc<Tuple<int, int, int?>, FSharpAsync<Unit>> binder;

        internal BindIdTuple(FSharpAsync<Tuple<int, int, int?>> computation, FSharpFunc<Tuple<int, int, int?>, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Tuple<int, int, int?>>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Start of the chain for one user: create it, map its id, then update its flags and password
    /// hash.
    /// </summary>
    [Serializable]
    internal sealed class CreateUserIdMapping : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public userData uid;
        public Dictionary<int, int> idNewUserOfIdOldUser;
        public user2 user;

        internal CreateUserIdMapping(userData uid, Dictionary<int, int> idNewUserOfIdOldUser, user2 user)
        {
            this.uid = uid;
            this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
            this.user = user;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The creation is delayed, so building this async does not start it. Its triple flows
            // into StoreIdMapping with the same uid, dictionary and user.
            FSharpAsync<Tuple<int, int, int?>> newUserRes = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int, int?>>(new SupervisedUserCreationAsync(user));
            FSharpFunc<Tuple<int, int, int?>, FSharpAsync<Unit>> storeMapping = new StoreIdMapping(uid, idNewUserOfIdOldUser, user);
            return AsyncPrimitives.MakeAsync<Unit>(new BindIdTuple(newUserRes, storeMapping));
        }
    }

    [Serializable]
    internal sealed partial class AsyncBindUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The unit computation to run first and the binder applied to its result.
        /// </summary>
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
    }
}
