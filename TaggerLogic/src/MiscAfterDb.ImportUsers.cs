/*
 * Imports one user into the database as F# async workflows built from FSharpFunc step objects.
 * CreateUserOnDb gets a context from sqlServerInterop.ccr_toDel, awaits Tabbles_decl.bg(), then
 * calls addUserSupervised with the current session's credentials and yields the new ids as a
 * tuple. SetUserFlags separately hashes a password, then writes the permission flags and that hash
 * for the user's email through dbSetUserDataInBatch, and throws SetUserDataFailed unless the
 * result is its first case. Each Bind class hands a first computation and a continuation to
 * AsyncPrimitives.Bind, so the continuation starts only after the first step succeeds; the Return
 * classes end a step with a value already in hand.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class MiscAfterDb {

  internal sealed partial class ProgressTupleState : FSharpFunc<AsyncActivation<Tuple<int, int, int?>>, AsyncReturn> {
    internal ProgressTupleState(Tuple<int, int, int?> value) {
      this.value = value;
    }

    /// <summary>
    /// Ends the creation chain at once with the stored tuple; nothing is awaited here, because
    /// addUserSupervised already ran synchronously before this object was built.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int?>> ctxt) {
      return AsyncActivation<Tuple<int, int, int?>>.Success(ctxt, value);
    }
  }

  /// <summary>
  /// Runs after Tabbles_decl.bg() completes: u is the record being created, dd the context passed
  /// in by ccr_toDel, and ud the current session's user data, whose name and password go to the
  /// stored procedure along with the new user's email.
  /// </summary>
  internal sealed class CreateUserSupervised : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> {
    public Db3.user u;
    public Db.tabblesEntities dd;
    public Tabbles_decl.userData ud;

    internal CreateUserSupervised(Db3.user u, Db.tabblesEntities dd, Tabbles_decl.userData ud) {
      this.u = u;
      this.dd = dd;
      this.ud = ud;
    }

    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unitVar) {
      // All four are outputs of addUserSupervised. userId and otherId must come back non-null,
      // since .Value below throws InvalidOperationException on null, while extraId may stay null
      // and is kept as int? in the tuple.
      int? userId = null, otherId = null, extraId = null, authResult = null;

      myLog.logPrint("creando utente: " + u.email, null, false);
      // Tag sharing is granted to the new user only when the product form is not the PfTabbles
      // one.
      bool canShareTags = !Tabbles_decl.gProdForm.IsPfTabbles;
      // The password argument is a fixed placeholder; the hash is written by the SetUserFlags
      // chain. Outputs arrive in the order authResult, extraId, userId, otherId, which differs
      // from the tuple order below.
      dd.addUserSupervised(
        u.email,
        "pwd-is-set-later",
        ud.udUserName,
        ud.udPassword,
        canShareTags,
        false,
        ref authResult,
        ref extraId,
        ref userId,
        ref otherId);
      // authResult goes through Misc.failIfNoAuth before any id is read, so that check runs ahead
      // of the .Value calls.
      Misc.failIfNoAuth(authResult);

      // Example: outputs userId 42, otherId 7 and extraId null give the tuple (42, 7, null).
      var result = new Tuple<int, int, int?>(userId.Value, otherId.Value, extraId);
      return AsyncPrimitives.MakeAsync<Tuple<int, int, int?>>(new ProgressTupleState(result));
    }
  }

  /// <summary>
  /// Orders PrepareUserCreation's two parts: computation is Tabbles_decl.bg(), and binder, the
  /// CreateUserSupervised step, starts only once it succeeds, so an exception in bg means
  /// addUserSupervised is never called.
  /// </summary>
  internal sealed class BindThenCreateUser : FSharpFunc<AsyncActivation<Tuple<int, int, int?>>, AsyncReturn> {
    public FSharpAsync<Unit> computation;
    public FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> binder;

    internal BindThenCreateUser(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Tuple<int, int, int?>> ctxt) {
      return AsyncPrimitives.Bind<Tuple<int, int, int?>, Unit>(ctxt, computation, binder);
    }
  }

  internal sealed class PrepareUserCreation : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> {
    public Db3.user u;
    public Db.tabblesEntities dd;

    internal PrepareUserCreation(Db3.user u, Db.tabblesEntities dd) {
      this.u = u;
      this.dd = dd;
    }

    /// <summary>
    /// Misc.getUid() is read here, when the delayed workflow starts rather than when the chain is
    /// built, so the credentials used are the ones current at run time.
    /// </summary>
    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unitVar) {
      var uid = Misc.getUid();
      var part1 = Tabbles_decl.bg();
      var part2 = new CreateUserSupervised(u, dd, uid);
      return AsyncPrimitives.MakeAsync<Tuple<int, int, int?>>(new BindThenCreateUser(part1, part2));
    }
  }

  internal sealed class DelayCreateUser : FSharpFunc<Db.tabblesEntities, FSharpAsync<Tuple<int, int, int?>>> {
    public Db3.user u;

    internal DelayCreateUser(Db3.user u) {
      this.u = u;
    }

    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Db.tabblesEntities dd) {
      // ccr_toDel supplies the context dd; Delay wraps PrepareUserCreation so that getUid and bg
      // run only when the returned async is started, and again on each start.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<int, int, int?>>(new PrepareUserCreation(u, dd));
    }
  }

  internal sealed class CreateUserOnDb : FSharpFunc<Unit, FSharpAsync<Tuple<int, int, int?>>> {
    public Db3.user u;

    internal CreateUserOnDb(Db3.user u) {
      this.u = u;
    }

    /// <summary>
    /// Entry point of the creation chain: returns an unstarted async that, when run, yields
    /// (userId, otherId, extraId) for u.
    /// </summary>
    public override FSharpAsync<Tuple<int, int, int?>> Invoke(Unit unitVar) {
      return sqlServerInterop.ccr_toDel<Tuple<int, int, int?>>(new DelayCreateUser(u));
    }
  }

  internal sealed class ReturnBinary : FSharpFunc<AsyncActivation<Binary>, AsyncReturn> {
    public Binary value;

    internal ReturnBinary(Binary value) {
      this.value = value;
    }

    /// <summary>
    /// Completes with the hash that HashUserPassword already computed synchronously.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Binary> ctxt) {
      return AsyncActivation<Binary>.Success(ctxt, value);
    }
  }

  internal sealed class HashUserPassword : FSharpFunc<Unit, FSharpAsync<Binary>> {
    public Tabbles_decl.userData uid;
    public Db3.user u;
    public Db.tabblesEntities dd;

    internal HashUserPassword(Tabbles_decl.userData uid, Db3.user u, Db.tabblesEntities dd) {
      this.uid = uid;
      this.u = u;
      this.dd = dd;
    }

    public override FSharpAsync<Binary> Invoke(Unit unitVar) {
      // dd.hashString receives this empty Binary by ref, and whatever value it leaves there is
      // what the step returns.
      var pwdHash = new Binary(Array.Empty<byte>());
      // string.Equals here is ordinal and case-sensitive: u.email "user1" with session name
      // "user1" hashes the session password, while a session name "User1" falls back to
      // u.password.
      string pwd = string.Equals(u.email, uid.udUserName) ? uid.udPassword : u.password;
      dd.hashString(pwd, ref pwdHash);
      return AsyncPrimitives.MakeAsync<Binary>(new ReturnBinary(pwdHash));
    }
  }

  internal sealed class DelayHashUserPassword : FSharpFunc<Db.tabblesEntities, FSharpAsync<Binary>> {
    public Tabbles_decl.userData uid;
    public Db3.user u;

    internal DelayHashUserPassword(Tabbles_decl.userData uid, Db3.user u) {
      this.uid = uid;
      this.u = u;
    }

    public override FSharpAsync<Binary> Invoke(Db.tabblesEntities dd) {
      // Delay defers the hashing until the async starts, using the context that ccr_toDel passes
      // in.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Binary>(new HashUserPassword(uid, u, dd));
    }
  }

  internal sealed class ZeroAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
    internal ZeroAsync() {
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every CheckSetUserDataResult.
    /// </summary>
    internal static readonly ZeroAsync Instance = new ZeroAsync();
  }

  internal sealed class ReturnSecondComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;

    internal ReturnSecondComputation(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit from the first computation and continues with the already built second one.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return computation2;
    }
  }

  internal sealed class BindUnitParts : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindUnitParts(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  internal sealed class CheckSetUserDataResult : FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> {
    public Db3.user u;

    internal CheckSetUserDataResult(Db3.user u) {
      this.u = u;
    }

    public override FSharpAsync<Unit> Invoke(dbFunctionsWithTransactions.resultSetUserDataInBatch res) {
      // Tag 0 is the first case of resultSetUserDataInBatch; any other case aborts the chain with
      // SetUserDataFailed, carrying the result and the email of the user being updated.
      if (res.Tag != 0) {
        throw new SetUserDataFailed(res, u.email);
      }
      // Binding Zero to a delayed Zero does no further work: after a successful result the chain
      // just completes with unit.
      var part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(ZeroAsync.Instance);
      var part2 = new ReturnSecondComputation(computation2);
      return AsyncPrimitives.MakeAsync<Unit>(new BindUnitParts(part1, part2));
    }
  }

  internal sealed class BindSetUserDataResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation;
    public FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder;

    internal BindSetUserDataResult(FSharpAsync<dbFunctionsWithTransactions.resultSetUserDataInBatch> computation, FSharpFunc<dbFunctionsWithTransactions.resultSetUserDataInBatch, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, dbFunctionsWithTransactions.resultSetUserDataInBatch>(ctxt, computation, binder);
    }
  }

  internal sealed class SetUserDataWithHash : FSharpFunc<Binary, FSharpAsync<Unit>> {
    public Db3.user u;
    public dbFunctionsWithTransactions.flagsSetUserData flags;

    internal SetUserDataWithHash(Db3.user u, dbFunctionsWithTransactions.flagsSetUserData flags) {
      this.u = u;
      this.flags = flags;
    }

    public override FSharpAsync<Unit> Invoke(Binary pwdHash) {
      // The email list holds only u.email, so the batch targets this one user; the hash bytes are
      // passed wrapped in Some.
      var setUserData = dbFunctionsWithTransactions.dbSetUserDataInBatch<object, object, object>(
        FSharpList<string>.Cons(u.email, FSharpList<string>.Empty),
        flags,
        FSharpList<object>.Empty,
        FSharpList<object>.Empty,
        FSharpList<object>.Empty,
        null,
        FSharpOption<byte[]>.Some(pwdHash.ToArray()),
        null,
        null);
      // The result is checked only after the batch update finishes, through BindSetUserDataResult.
      var checkResult = new CheckSetUserDataResult(u);
      return AsyncPrimitives.MakeAsync<Unit>(new BindSetUserDataResult(setUserData, checkResult));
    }
  }

  internal sealed class BindPasswordHash : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Binary> computation;
    public FSharpFunc<Binary, FSharpAsync<Unit>> binder;

    internal BindPasswordHash(FSharpAsync<Binary> computation, FSharpFunc<Binary, FSharpAsync<Unit>> binder) {
      this.computation = computation;
      this.binder = binder;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      // Hashing runs first and SetUserDataWithHash receives the resulting Binary; if hashing
      // throws, no update is sent.
      return AsyncPrimitives.Bind<Unit, Binary>(ctxt, computation, binder);
    }
  }

  internal sealed class SetUserFlags : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    public Db3.user u;

    internal SetUserFlags(Tabbles_decl.userData uid, Db3.user u) {
      this.uid = uid;
      this.u = u;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      // Each permission is passed through Misc.optionOfNullable from the nullable field on u,
      // while the last flag is always Some(true) whatever u holds.
      var flags = new dbFunctionsWithTransactions.flagsSetUserData(
        Misc.optionOfNullable<bool>(u.can_create_tags),
        Misc.optionOfNullable<bool>(u.can_delete_tags),
        Misc.optionOfNullable<bool>(u.can_rename_tags),
        Misc.optionOfNullable<bool>(u.can_share_tags),
        Misc.optionOfNullable<bool>(u.can_tag_files),
        Misc.optionOfNullable<bool>(u.can_untag_files),
        Misc.optionOfNullable<bool>(u.is_super_user),
        FSharpOption<bool>.Some(true));
      // The hash is requested through a ccr_toDel call of its own, separate from the one used by
      // the creation chain.
      var pwdHash = sqlServerInterop.ccr_toDel<Binary>(new DelayHashUserPassword(uid, u));
      var setUserData = new SetUserDataWithHash(u, flags);
      return AsyncPrimitives.MakeAsync<Unit>(new BindPasswordHash(pwdHash, setUserData));
    }
  }

  internal sealed class ReturnSecondStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpAsync<Unit> computation2;

    internal ReturnSecondStep(FSharpAsync<Unit> computation2) {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return computation2;
    }
  }

  /// <summary>
  /// Same shape as BindUnitParts with ReturnSecondComputation: the second unit step starts once the
  /// first completes.
  /// </summary>
  internal sealed class BindSecondPart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindSecondPart(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  internal sealed partial class UserCopyContext : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public Tabbles_decl.userData uid;
    public Dictionary<int, int> idNewUserOfIdOldUser;
    public Db3.user u;
    public int? newUserId;

    internal UserCopyContext(Tabbles_decl.userData uid, Dictionary<int, int> idNewUserOfIdOldUser, Db3.user u, int? newUserId) {
      this.uid = uid;
      this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      this.u = u;
      this.newUserId = newUserId;
    }

    // Nothing builds this step: the users of the oldest version's database carry no id to map, so the
    // copy of a user ends here.
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
}
