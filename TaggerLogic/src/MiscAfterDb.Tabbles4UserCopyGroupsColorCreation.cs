/*
 * Builds F# async workflows as explicit closure classes that copy groups with their users,
 * per-user id mappings and colours into the database through `tabblesEntities` stored-procedure
 * calls. For each group, a cancellation check runs first. Then `createGroup` runs on a connection
 * supplied by `sqlServerInterop.ccr_toDel`, and its optional group id feeds a step that runs
 * `UserGroupStep`. For each user, a cancellation check runs before `CreateUserIdMapping`, and
 * every user step gets the same `idNewUserOfIdOldUser` dictionary. The `Bind`-style classes store
 * a computation and a continuation, and their `Invoke` hands both to `AsyncPrimitives.Bind`.
 * Because `MakeAsync` and `Delay` wrap each step, nothing touches the database until the returned
 * async is started.
 */
using Db;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;

public static partial class MiscAfterDb {

    internal sealed partial class AsyncBindUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      /// <summary>
      /// Holds a unit computation and its continuation. When the async machinery invokes it with an
      /// activation context, it runs `computation` and then passes the unit result to `binder`.
      /// </summary>
      [DebuggerNonUserCode]
      internal AsyncBindUnit2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Per-user copy step that turns a user record into an async which first checks for
    /// cancellation and then runs the mapping step for that user. The dictionary is a reference
    /// type, so all instances built with one map share it.
    /// </summary>
    [Serializable]
    internal sealed class CopyUserAsync : FSharpFunc<Db4.user2, FSharpAsync<Unit>> {
      public Tabbles_decl.userData uid;
      public Dictionary<int, int> idNewUserOfIdOldUser;
      [DebuggerNonUserCode]
      internal CopyUserAsync(Tabbles_decl.userData uid, Dictionary<int, int> idNewUserOfIdOldUser) {
        this.uid = uid;
        this.idNewUserOfIdOldUser = idNewUserOfIdOldUser;
      }

      public override FSharpAsync<Unit> Invoke(Db4.user2 u) {
          FSharpAsync<Unit> curr_not_need;
          // The value is discarded (unit). Binding on it only makes sure stopIfCurrentTaskCanceled has completed before
          // the user id mapping is created.
          curr_not_need = MiscAfterDb.stopIfCurrentTaskCanceled(null);
          // Built eagerly but invoked by `Bind` only after `curr_not_need` has finished, so a
          // cancelled task stops before the mapping step.
          FSharpFunc<Unit, FSharpAsync<Unit>> createMapping = new MiscAfterDb.CreateUserIdMapping(uid, idNewUserOfIdOldUser, u);

          // `MakeAsync` defers everything, so calling `Invoke` alone performs no cancellation
          // check and no mapping.
          return
              AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.AsyncBindUnit2(curr_not_need, createMapping));
      }
    }

    /// <summary>
    /// Completes the activation at once with the stored option. Its only caller passes null, which
    /// is F# `None` for an option.
    /// </summary>
    [Serializable]
    internal sealed class ReturnNoneGroupId : FSharpFunc<AsyncActivation<FSharpOption<int>>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<int> value;
      [DebuggerNonUserCode]
      internal ReturnNoneGroupId(FSharpOption<int> value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt) {
        return AsyncActivation<FSharpOption<int>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Same shape as `ReturnNoneGroupId`; its caller constructs it with `Some` of the new group id.
    /// </summary>
    [Serializable]
    internal sealed class ReturnGroupId : FSharpFunc<AsyncActivation<FSharpOption<int>>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<int> value;
      [DebuggerNonUserCode]
      internal ReturnGroupId(FSharpOption<int> value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt) {
        return AsyncActivation<FSharpOption<int>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Creates one group from `x`, using its name and special-group flag, under the credentials
    /// returned by `Misc.getUid`, and yields the new id as an option.
    /// </summary>
    [Serializable]
    internal sealed class CreateGroupAndGetId : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> {
      public Db.FromTabbles4.groupAndUsers x;
      public tabblesEntities dd;
      [DebuggerNonUserCode]
      internal CreateGroupAndGetId(Db.FromTabbles4.groupAndUsers x, tabblesEntities dd) {
        this.x = x;
        this.dd = dd;
      }

      public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar) {
          int? error = new int?();
          // Credentials are read at invocation time, not captured, so the user current when the
          // async runs is the one sent to the procedure.
          Tabbles_decl.userData userData = Misc.getUid();
          int? noAuth = null;
          int? idGroupResult = null;
          // createGroup reports through ref parameters: noAuth for authorization,
          // idGroupResult for the group id and error for a status code. The int it returns is not
          // used as the result.
          int newGroup = dd.createGroup(userData.udUserName, userData.udPassword, ref noAuth, x.isAllUsersSpecialGroup, x.groupName, ref idGroupResult, ref error);
          Misc.failIfNoAuth(noAuth);
          // `error.Value` throws `InvalidOperationException` if `createGroup` left the status
          // null. The procedure's returned int is overwritten here and only the status is
          // compared.
          newGroup = error.Value;
          FSharpOption<int> groupIdOption;
          // Status 1 yields None, which later causes the user-adding step to run without a group
          // id. Any other status means idGroupResult carries the id.
          if (newGroup == 1) {
            // null is how `FSharpOption<int>` represents `None`.
            groupIdOption = null;
            return AsyncPrimitives.MakeAsync<FSharpOption<int>>(new MiscAfterDb.ReturnNoneGroupId(groupIdOption));
          }
          else {
            // For example, status 0 with `idGroupResult` 42 yields `Some(42)`; if the procedure
            // returned a non-1 status without setting an id, `.Value` throws.
            int idGroup = idGroupResult.Value;
            groupIdOption = FSharpOption<int>.Some(idGroup);
            return AsyncPrimitives.MakeAsync<FSharpOption<int>>(new MiscAfterDb.ReturnGroupId(groupIdOption));
          }
      }
    }

    /// <summary>
    /// Bind for a unit step followed by a step that yields the group-id option. The activation is
    /// typed on the option because the whole bind completes with the binder's result.
    /// </summary>
    [Serializable]
    internal sealed class BindGroupIdAsync : FSharpFunc<AsyncActivation<FSharpOption<int>>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> binder;
      [DebuggerNonUserCode]
      internal BindGroupIdAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<int>> ctxt) {
        return AsyncPrimitives.Bind<FSharpOption<int>, Unit>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Creates the group on the given context `dd` after `Tabbles_decl.bg()` has completed.
    /// </summary>
    [Serializable]
    internal sealed class CreateGroupAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> {
      public Db.FromTabbles4.groupAndUsers x;
      public tabblesEntities dd;
      [DebuggerNonUserCode]
      internal CreateGroupAsync(Db.FromTabbles4.groupAndUsers x, tabblesEntities dd) {
        this.x = x;
        this.dd = dd;
      }

      public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar) {
        // Tabbles_decl.bg() is bound first, so createGroup runs only after that
        // computation has finished.
        FSharpAsync<Unit> computation = Tabbles_decl.bg();
        FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> binder = new MiscAfterDb.CreateGroupAndGetId(x, dd);
        return AsyncPrimitives.MakeAsync<FSharpOption<int>>(new MiscAfterDb.BindGroupIdAsync(computation, binder));
      }
    }

    /// <summary>
    /// Function of the database context handed to `ccr_toDel`. `Delay` means neither `bg()` nor
    /// `createGroup` runs until the returned async is started.
    /// </summary>
    [Serializable]
    internal sealed class RunCreateGroupAsync : FSharpFunc<tabblesEntities, FSharpAsync<FSharpOption<int>>> {
      public Db.FromTabbles4.groupAndUsers x;
      [DebuggerNonUserCode]
      internal RunCreateGroupAsync(Db.FromTabbles4.groupAndUsers x) {
        this.x = x;
      }

      public override FSharpAsync<FSharpOption<int>> Invoke(tabblesEntities dd) {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<int>>(new MiscAfterDb.CreateGroupAsync(x, dd));
      }
    }


    /// <summary>
    /// Entry point of the group-creation branch, deferring the whole call into `sqlServerInterop`.
    /// </summary>
    [Serializable]
    internal sealed class CreateGroupOnConnection : FSharpFunc<Unit, FSharpAsync<FSharpOption<int>>> {
      public Db.FromTabbles4.groupAndUsers x;
      [DebuggerNonUserCode]
      internal CreateGroupOnConnection(Db.FromTabbles4.groupAndUsers x) {
        this.x = x;
      }

      public override FSharpAsync<FSharpOption<int>> Invoke(Unit unitVar) {
        // ccr_toDel receives a function of the connection, so the group is created on whatever
        // tabblesEntities instance that helper supplies.
        return sqlServerInterop.ccr_toDel<FSharpOption<int>>(new MiscAfterDb.RunCreateGroupAsync(x));
      }
    }

    /// <summary>
    /// Continuation that ignores its bool input and completes with unit through the builder's
    /// `Zero`.
    /// </summary>
    [Serializable]
    internal sealed class ReturnUnitAsync : FSharpFunc<bool, FSharpAsync<Unit>> {
      [DebuggerNonUserCode]
      internal ReturnUnitAsync() {
      }

      public override FSharpAsync<Unit> Invoke(bool ignored) {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }

      /// <summary>
      /// Has no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly MiscAfterDb.ReturnUnitAsync Instance = new MiscAfterDb.ReturnUnitAsync();
    }

    /// <summary>
    /// Bind for a bool computation followed by a continuation that returns a unit async, such as
    /// `ReturnUnitAsync`.
    /// </summary>
    [Serializable]
    internal sealed class BindBoolAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<bool, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindBoolAsync(FSharpAsync<bool> computation, FSharpFunc<bool, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, bool>(ctxt, this.computation, this.binder);
      }
    }

    [Serializable]
    internal sealed partial class UserGroupStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
      /// <summary>
      /// User data and group record captured for the step that `AddUserIfGroupExists` delays.
      /// </summary>
      public Tabbles_decl.userData uid;
      public Db.FromTabbles4.groupAndUsers x;
      [DebuggerNonUserCode]
      internal UserGroupStep(Tabbles_decl.userData uid, Db.FromTabbles4.groupAndUsers x) {
        this.uid = uid;
        this.x = x;
      }
    }

    /// <summary>
    /// Adapts a ready-made async into a continuation: it ignores its unit input and returns the
    /// same stored instance on every call.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation8 : FSharpFunc<Unit, FSharpAsync<Unit>> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;
      [DebuggerNonUserCode]
      internal ReturnComputation8(FSharpAsync<Unit> computation2) {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
        return this.computation2;
      }
    }

    /// <summary>
    /// Runs `computation1`, then starts the async returned by `part2`, completing with that async's
    /// unit result.
    /// </summary>
    [Serializable]
    internal sealed class SequenceUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
      [DebuggerNonUserCode]
      internal SequenceUnitAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
      }
    }

    /// <summary>
    /// Continuation that receives the group-id option from the creation step and produces the
    /// user-adding async.
    /// </summary>
    [Serializable]
    internal sealed class AddUserIfGroupExists : FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> {
      public Tabbles_decl.userData uid;
      public Db.FromTabbles4.groupAndUsers x;
      [DebuggerNonUserCode]
      internal AddUserIfGroupExists(Tabbles_decl.userData uid, Db.FromTabbles4.groupAndUsers x) {
        this.uid = uid;
        this.x = x;
      }

      public override FSharpAsync<Unit> Invoke(FSharpOption<int> idGroup) {
        FSharpAsync<Unit> part1;
        // `Zero` completes immediately with unit, so sequencing `userStep` behind it just makes it
        // the next continuation.
        part1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // `Delay` means `UserGroupStep.Invoke` is called only when the sequence reaches it, not
        // when this continuation is built.
        var userStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MiscAfterDb.UserGroupStep(uid, x));
        var returnUserStep = new MiscAfterDb.ReturnComputation8(userStep);
        return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.SequenceUnitAsync(part1, returnUserStep));
      }

    }

    /// <summary>
    /// Bind from the group-id option computation to the unit-returning user step, completing the
    /// whole group copy with unit.
    /// </summary>
    [Serializable]
    internal sealed class BindGroupIdResultAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpOption<int>> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindGroupIdResultAsync(FSharpAsync<FSharpOption<int>> computation, FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, FSharpOption<int>>(ctxt, this.computation, this.binder);
      }
    }


    /// <summary>
    /// Chains group creation and the user step for one group record.
    /// </summary>
    [Serializable]
    internal sealed class AddGroupUserAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
      public Tabbles_decl.userData uid;
      public Db.FromTabbles4.groupAndUsers x;
      [DebuggerNonUserCode]
      internal AddGroupUserAsync(Tabbles_decl.userData uid, Db.FromTabbles4.groupAndUsers x) {
        this.uid = uid;
        this.x = x;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar) {
        // Delayed, so `ccr_toDel` is not called until the outer workflow actually runs this step.
        FSharpAsync<FSharpOption<int>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<int>>(new MiscAfterDb.CreateGroupOnConnection(x));
        FSharpFunc<FSharpOption<int>, FSharpAsync<Unit>> binder = new MiscAfterDb.AddUserIfGroupExists(uid, x);
        return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindGroupIdResultAsync(computation, binder));
      }
    }

    /// <summary>
    /// Bind used for the per-group cancellation check followed by the group-and-users step.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitStepAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> binder;
      [DebuggerNonUserCode]
      internal BindUnitStepAsync(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Per-group step that turns each group record into an async, with the shared user data `uid`
    /// captured for every group.
    /// </summary>
    [Serializable]
    internal sealed class AddGroupWithUsersAsync : FSharpFunc<Db.FromTabbles4.groupAndUsers, FSharpAsync<Unit>> {
      public Tabbles_decl.userData uid;
      [DebuggerNonUserCode]
      internal AddGroupWithUsersAsync(Tabbles_decl.userData uid) {
        this.uid = uid;
      }

      public override FSharpAsync<Unit> Invoke(Db.FromTabbles4.groupAndUsers x) {
        // stopIfCurrentTaskCanceled(null) runs before the group step and its result is discarded. Only its completion
        // orders the steps.
        var cancelCheck = MiscAfterDb.stopIfCurrentTaskCanceled(null);

        // Constructing this performs no work; `BindUnitStepAsync` invokes it only after the
        // cancellation check completes.
        var addGroupUser = new MiscAfterDb.AddGroupUserAsync(uid, x);

        return AsyncPrimitives.MakeAsync<Unit>(new MiscAfterDb.BindUnitStepAsync(cancelCheck, addGroupUser));
      }
    }


    /// <summary>
    /// Completes the activation immediately with the stored int; used to return the colour id.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIntResult : FSharpFunc<AsyncActivation<int>, AsyncReturn> {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int value;
      [DebuggerNonUserCode]
      internal ReturnIntResult(int value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<int> ctxt) {
        return AsyncActivation<int>.Success(ctxt, this.value);
      }
    }


    /// <summary>
    /// Inserts or looks up one colour on context `dd` with the credentials in `ud`, and yields its
    /// id.
    /// </summary>
    [Serializable]
    internal sealed class CreateColorOrSelectAsync : FSharpFunc<Unit, FSharpAsync<int>> {
      public Db4.color col;
      public tabblesEntities dd;
      public Tabbles_decl.userData ud;
      [DebuggerNonUserCode]
      internal CreateColorOrSelectAsync(Db4.color col, tabblesEntities dd, Tabbles_decl.userData ud) {
        this.col = col;
        this.dd = dd;
        this.ud = ud;
      }

      public override FSharpAsync<int> Invoke(Unit unitVar) {
          // Both ref arguments start null, so any value read afterwards comes from the stored
          // procedure.
          int? idColor = new int?();
          int? noAuth = new int?();
          // The r, g and b values are cast to byte?, which truncates values above 255 when col.r,
          // col.g or col.b are wider integers. The stored procedure either inserts a new colour or
          // returns the id of an equivalent one through idColor.
          int newCol = this.dd.createColorOrSelectEquivalentColor((byte?)this.col.r, (byte?)this.col.g, (byte?)this.col.b, this.col.name, ref idColor, this.ud.udUserName, this.ud.udPassword, ref noAuth);
          // Authorization goes through noAuth and is checked before idColor is read. Without
          // this ordering, a failed login would surface as a null .Value instead.
          Misc.failIfNoAuth(noAuth);
          // After the authorization check passes, `.Value` still throws if the procedure returned
          // no colour id.
          int idCol = idColor.Value;
          // The id becomes the async's result; the procedure's own returned int `newCol` is not
          // part of it.
          return AsyncPrimitives.MakeAsync<int>(new MiscAfterDb.ReturnIntResult(idCol));
      }
    }

}
